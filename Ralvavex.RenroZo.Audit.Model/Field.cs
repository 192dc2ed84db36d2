/*
 * Describes one field of an audit type: its name and display name, current value, flags for
 * inclusion, scanning, editing and use as a procedure input, and an optional PDF column order and
 * header.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
   
    public class Field
    {
        public Field()
        {
        }
        public int Id { get; set; }
        public int TypeId { get; set; }
        public int ProcedureId { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Value { get; set; }
        public bool IsIncluded { get; set; }
        public bool IsScannable { get; set; }
        public bool IsEditable { get; set; }
        public bool IsProcInParam { get; set; }
        public int AllowScanning { get; set; }
        public int? PdfDisplayOrder { get; set; }
        public string PdfColumnHeader { get; set; }

    }
}
