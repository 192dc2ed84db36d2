/*
 * Lists the kinds of event an AuditEventMessage can carry, covering audit saving and submission,
 * selections, dashboard refreshes and session events.
 */
namespace EvriRia.Core.Messages {

    public enum MessageType {

        AuditSaved,
        AuditSubmitted,
        BarCodeScanned,
        RefreshImages,
        TargetSelected,
        CustomerSelected,
        FacilitySelected,
        InvalidSession,
        HttpException,
        RefreshDashboard,
        ReloadDashboard,
        ResetAudit,
		VerifyAuditResult,
        SignOut,
        SessionTimeoutOk
    }
}
