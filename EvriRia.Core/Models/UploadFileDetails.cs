/*
 * Describes one audit file: its names, path, folder, size, ids, comments, type and optional raw
 * bytes. IAuditService returns lists of these and accepts them to update upload details.
 */
namespace EvriRia.Core.Models
{
  public class UploadFileDetails
  {
    public string FileName { get; set; }
    public string DisplayFileName { get; set; }
    public string FilePath { get; set; }
    public string FolderName { get; set; }
    public bool Status { get; set; }
    public long FileSizeInBytes { get; set; }
    public int UploadId { get; set; }
    public string Comments { get; set; }
    public int KeyValue { get; set; }
    public byte[] StreamContent { get; set; }
    public string FileType { get; set; }
  }
}
