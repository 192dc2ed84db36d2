/*
 * Holds one survey rule's id, name and display name.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
    public class SurveyRules
    {
        public SurveyRules()
        { }
        public int RuleId { get; set; }
        public string RuleName { get; set; }
        public string RuleDisplayName { get; set; }
    }
}
