/*
 * Ties a question id to one customer's id and name; Question.LockedByCustomers holds a list of
 * these.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
    public class PrivateQuestionMapping
    {
        public PrivateQuestionMapping()
        { }
        public int QuestionId { get; set; }
        public string CustId { get; set; }
        public string CustName { get; set; }
    }
}
