/*
 * Pairs an integer value with a description; Question uses it for InputType.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
    public class ValueDescription
    {
        public ValueDescription()
        {
        }
        public int Value { get; set; }
        public string Description { get; set; }
    }
}
