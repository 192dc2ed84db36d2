/*
 * Describes one answer choice: its text, whether it counts as a pass, its points and a follow-up
 * flag; ParentQuestionOffrId is a public field rather than a property.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
    public class ResponseOption
{
    public ResponseOption()
    { }
	public int ResponseOptionId { get; set; }
	public int QuestionnaireOfferId { get; set; }
    public string Response { get; set; }
    public bool IsPassAnswer{ get; set; }
    public int Points { get; set; }
    public int ParentQuestionOffrId;
    public bool FollowUp { get; set; }
    public string Comments { get; set; }
}
}
