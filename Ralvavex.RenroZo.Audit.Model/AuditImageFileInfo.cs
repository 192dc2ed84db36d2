/*
 * Carries one uploaded file's metadata and, through StreamContent, optionally its raw bytes,
 * together with customer, facility and load-type values.
 */
using System;

namespace Ralvavex.RenroZo.Audit.Model
{
    public class AuditImageFileInfo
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
        public string CreatedBy { get; set; }
        /// <summary>
        /// Both time stamps are nullable, so an unset time reads as null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? CreatedTime { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime? LastModifiedTime { get; set; }
        public string CustId { get; set; }
        public string Facility { get; set; }
        public string[] FacilityParam { get; set; }
		public string TrailerIdPrefix { get; set; }
		public string[] LoadTypeParam { get; set; }
    }
}
