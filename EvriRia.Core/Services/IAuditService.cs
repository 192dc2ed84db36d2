/*
 * The contract for the audit back end: lookups of targets, customers, facilities, templates,
 * types, categories and dashboards, plus saving, searching, reviewing and fetching audits and
 * managing their images. Every member except LogError returns a Task for callers to await, while
 * LogError returns nothing. The aliases at the top make AuditUser, ValueDescription and
 * AuditResponse resolve to the local model types.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using EvriRia.Core.Models;
using Ralvavex.RenroZo.Audit.Model;
using AuditUser = EvriRia.Core.Models.AuditUser;
using ValueDescription = EvriRia.Core.Models.ValueDescription;
using AuditResponse = EvriRia.Core.Models.AuditResponse;



namespace EvriRia.Core.Services
{
  public interface IAuditService
  {
    Task<List<AuditUser>> GetAuditTragets(Filter filter);

    Task<List<Dashboard>> GetDashBoard(Filter filter);

    Task<AuditEventTemplate> GetAuditTemplate(int templateId);
    Task<UserPreference> GetUserPreference(int userid);

    Task<Response> UpdateUserPreference(UserPreference userpreference);
    /// <summary>
    /// UserContextService calls this with the fixed access level group id 7 after login.
    /// </summary>
    Task<List<Customer>> GetCustomersWithAppEnvironmentKey(int userid, int accesslevelgroupid);

    Task<List<Customer>> GetUserCustomers(int userid);
    Task<List<ValueDescription>> PopulateCustomerFacility(int userid, string custid);

    Task<List<Detail>> GetSynapseData(ProcRequestParamExt p);

    Task<AuditType> GetAuditType(int audittypeid, string facility);

    Task<AuditResponse> SaveAudit(AuditEvent audit);

    Task<SearchResponse> Search(Filter filter);

    Task<AuditEvent> GetAuditEvent(int auditeventid);

    /// <summary>
    /// Takes raw image bytes and returns a list of file details for them.
    /// </summary>
    Task<List<UploadFileDetails>> UploadAuditImages(List<byte[]> content);

    Task<List<UploadFileDetails>> GetAuditImageDetails(int auditid);


    Task<byte[]> DownloadImage(string url);

    Task<Response> UpdateImageUploadDetails(List<UploadFileDetails> fileuploaddata);

    Task<Response> DeleteImageDetails(int ImageId);

    void LogError(CustomException errorinfo);

    Task<SearchResponse> GetDashBoarddetails(Filter filter);
    Task<List<Category>> GetCategories(string custId,int userid,string categorytype);

	Task<AuditReview> GetAuditReview(int auditId);

	Task<List<SurveyTask>> GetTaskForUser(UserTask task);

    Task<AuditResponse> UpdateAuditReviewComment(AuditReview review);
  }
}
