/*
 * AuditStatus, InputType, ReviewType and ReviewSource number from 1, so 0 matches no member;
 * EmailOutputType starts at Excel = 0.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
	public enum AuditStatus
	{
		InProgress = 1,
		Submitted,
		ReviewAndSign,
		Completed
	}

	public enum InputType
	{
		YesNo = 1,
		Optional,
		Text
	}

	public enum ReviewType
	{
		Auditee = 1,
		Supervisor,
		Combined
	}

	public enum ReviewSource
	{
		Web=1,
		Mobile
	}

    public enum EmailOutputType
    {
        Excel,
        Pdf
    }
}
