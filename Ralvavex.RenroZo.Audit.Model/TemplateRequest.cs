namespace Ralvavex.RenroZo.Audit.Model
{
    /// <summary>
    /// This class defines class for request to get template 
    /// </summary>
    public class TemplateRequest
    {
        public TemplateRequest()
        {
        }
        /// <summary>
        /// The first four members are lower case, unlike IsFollowUp, so renaming them changes any
        /// name-based mapping.
        /// </summary>
        public int auditTypeId{get;set;}
        public string custId{get;set;}
        public string facility{get;set;}
        public int userid { get; set; }
        public bool IsFollowUp { get; set; }
    }
}
