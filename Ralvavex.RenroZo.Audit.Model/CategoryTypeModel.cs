/*
 * Pairs a category type id with its name.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
    public class CategoryType
    {
        public CategoryType()
        { }
        public int CategoryTypeId { get; set; }
        public string CategoryTypeName { get; set; }
    }
}
