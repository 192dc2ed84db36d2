/*
 * Links one AuditUser to a category by AuditCategoryId, with a DeleteFlag and creator and modifier
 * names.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
    public class CategoryMapping
    {
        public CategoryMapping()
        { }
        public int MappingId { get; set; }
        public int AuditCategoryId { get; set; }
        public AuditUser User { get; set; }
        public bool DeleteFlag { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
    }
}
