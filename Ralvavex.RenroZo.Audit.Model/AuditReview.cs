/*
 * Holds the review stage of one audit: its status, reviewer comments, and auditee and supervisor
 * signatures with dates and signer names. AuditComment is one comment tagged with an int
 * ReviewType.
 */
using System;
using System.Collections.Generic;

namespace Ralvavex.RenroZo.Audit.Model
{
    public class AuditReview
    {
        public AuditReview()
        {
           
        }

        public int AuditId { get; set; }
        public int AuditStatus { get; set; }
        public List<AuditComment> Comments { get; set; }
        /// <summary>
        /// The auditee signature can be held both as raw bytes here and as a string in
        /// AuditeeSignature; the supervisor signature exists only as bytes.
        /// </summary>
        public byte[] AuditeeSignatureBuffer { get; set; }
        public string AuditeeSignature { get; set; }
        public byte[] SupervisorSignature { get; set; }
        public DateTime AuditeeSignatureDate { get; set; }
        public DateTime SupervisorSignatureDate { get; set; }
        public string AuditeeSignName { get; set; }
        public string SupervisorSignName { get; set; }
        public string SignatureSource { get; set; }
        public string ModifiedBy { get; set; }
        public string ReviewerName { get; set; }
        public bool IsDirect { get; set; }

    }
    public class AuditComment
    {
        public int CommentId { get; set; }
        public int ReviewType { get; set; }
        public string ReviewComment { get; set; }
    }
}
