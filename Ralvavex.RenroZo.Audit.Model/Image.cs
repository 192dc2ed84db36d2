/*
 * Holds one stored image's id, raw bytes and a selection flag.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
    public class Image
    {
        public Image() { }

        public int ImageId { get; set; }
        public byte[] AuditImage { get; set; }
        public bool Selected { get; set; }
    }
}
