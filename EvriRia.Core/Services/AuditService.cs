/*
 * Wraps the audit back end's REST endpoints. Each public method builds a relative URL or request
 * object, sends it through the IHttpService resolved at construction, and deserializes the JSON
 * reply with Newtonsoft.Json into a model. Failures are reported through SendMessage, which
 * publishes an InvalidSession AuditEventMessage on the MvvmCross messenger. Most methods do this
 * when the HTTP layer returns null, and ReadAsStringAsync does it again when a successful reply
 * has an empty or null body. Either way the caller just receives null and learns the reason only
 * from the messenger.
 */
using EvriRia.Core.Messages;
using EvriRia.Core.Models;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Ralvavex.RenroZo.Audit.Model;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using AuditUser = EvriRia.Core.Models.AuditUser;

namespace EvriRia.Core.Services
{
    public class AuditService : IAuditService
    {
        /// <summary>
        /// Every call goes through this one instance. GetSynapseData changes its DefaultHeader, so
        /// that change carries over to every later request made through the same HttpService.
        /// </summary>
        private readonly IHttpService _httpService;

        /// <summary>
        /// Resolves the HTTP layer from the MvvmCross IoC container, so IHttpService must be
        /// registered there before this service is constructed.
        /// </summary>
        public AuditService()
        {
            _httpService = Mvx.Resolve<IHttpService>();
        }
        /// <summary>
        /// Public entry point only; the request and its error handling live in _GetAuditTargets.
        /// </summary>
        public async Task<List<AuditUser>> GetAuditTragets(Filter criteria)
        {
            return await _GetAuditTargets(criteria);
        }

        /// <summary>
        /// Delegates to _getDashboardData, which PUTs the filter and returns the dashboard rows.
        /// </summary>
        public async Task<List<Dashboard>> GetDashBoard(Ralvavex.RenroZo.Audit.Model.Filter critera)
        {
            return await _getDashboardData(critera);
        }

        public async Task<AuditEventTemplate> GetAuditTemplate(int templateId)
        {
            var response = await _httpService.GetAsync<string>(string.Format("api/audittemplate/gettemplatebyid/{0}/{1}", templateId, "Get"));
            // A null response means HttpService got a non-success status code. The InvalidSession
            // message lets a subscriber react, while the caller only sees null.
            if (response == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<AuditEventTemplate>(await ReadAsStringAsync(response));
            return result;
        }

        public async Task<UserPreference> GetUserPreference(int userid)
        {
            var response = await _httpService.GetAsync<string>(string.Format("api/audituser/getuserpreference/{0}", userid));
            // Unlike most calls here, a failed request returns null without publishing
            // InvalidSession. Only an empty or null body triggers the message, through
            // ReadAsStringAsync.
            if (response == null)
            {
                return null;
            }
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<UserPreference>(await ReadAsStringAsync(response));
            return result;
        }

        public async Task<Response> UpdateUserPreference(UserPreference userpreference)
        {
            var updateuserpref = await _httpService.SendAsync("api/audituser/updateuserpreference/", userpreference, HttpMethod.Put);
            // Also returns null on failure without sending an InvalidSession message.
            if (updateuserpref == null)
            {
                return null;
            }
            // The new Response only tells DeserializeAnonymousType which type to build. Its own
            // values are ignored, and the result is a separate Response filled from the body's
            // Content and StatusCode.
            var anonymousType = new Response();
            var result = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(await ReadAsStringAsync(updateuserpref), anonymousType);
            return result;
        }



        public async Task<List<Models.Customer>> GetCustomersWithAppEnvironmentKey(int userid, int accesslevelgroupid)
        {
            var response =
                await _httpService.GetAsync<string>(string.Format("api/user/getusercustomerswithappenvironmentkey/{0}/{1}", userid, accesslevelgroupid));
            if (response == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }

            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Models.Customer>>(await ReadAsStringAsync(response));
            return result;
        }

        public async Task<List<Models.Customer>> GetUserCustomers(int userid)
        {
            var response =
                await _httpService.GetAsync<string>(string.Format("api/user/GetUserCustomers/{0}", userid));
            if (response == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }

            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Models.Customer>>(await ReadAsStringAsync(response));
            return result;
        }

        public async Task<List<EvriRia.Core.Models.ValueDescription>> PopulateCustomerFacility(int userid, string custid)
        {
            var response = await _httpService.GetAsync<string>(string.Format("api/user/getuserfacilities/{0}/{1}", userid, custid));
            if (response == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Models.ValueDescription>>(await ReadAsStringAsync(response));
            return result;
        }

        public async Task<List<Detail>> GetSynapseData(ProcRequestParamExt p)
        {
            // Dictionary.Add throws on a duplicate key, so any earlier Environment value is
            // removed first. The new value then stays in DefaultHeader and is sent with every
            // later request through this HttpService, not just this one.
            _httpService.DefaultHeader.Remove("Environment");
            _httpService.DefaultHeader.Add("Environment", p.Environement);
            // The request object travels as a JSON body in a PUT. On failure this method returns
            // null without an InvalidSession message.
            var synapsedata = await _httpService.SendAsync("api/auditevent/getdetails/", p, HttpMethod.Put);
            if (synapsedata == null)
            {
                return null;
            }
            var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Detail>>(await ReadAsStringAsync(synapsedata));
            return list;
        }

        public async Task<AuditType> GetAuditType(int audittypeid, string facility)
        {
            var audittypes = await _httpService.GetAsync<string>(string.Format("api/audittype/gettype/{0}/{1}", audittypeid, facility));
            if (audittypes == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }

            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<AuditType>(await ReadAsStringAsync(audittypes));
            return result;
        }

        public async Task<Models.AuditResponse> SaveAudit(AuditEvent auditevent)
        {
            HttpResponseMessage saveaudit;
            // An AuditId of 0 is POSTed to the save endpoint; any other id is PUT to the update
            // endpoint. Example: AuditId 0 goes to api/auditevent/save/, while AuditId 42 goes to
            // api/auditevent/update/.
            if (auditevent.AuditId == 0)
            {
                saveaudit = await _httpService.SendAsync("api/auditevent/save/", auditevent, HttpMethod.Post);
            }
            else
            {
                saveaudit = await _httpService.SendAsync("api/auditevent/update/", auditevent, HttpMethod.Put);
            }

            if (saveaudit == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.AuditResponse>(await ReadAsStringAsync(saveaudit));
            return result;
        }

        public async Task<SearchResponse> Search(Filter criteria)
        {
            var auditevents = await _httpService.SendAsync("api/auditevent/search/", criteria, HttpMethod.Put);
            if (auditevents == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<SearchResponse>(await ReadAsStringAsync(auditevents));
            return result;
        }

        public async Task<AuditEvent> GetAuditEvent(int auditeventid)
        {
            var auditevent = await _httpService.GetAsync<string>(string.Format("api/auditevent/getaudit/{0}", auditeventid));
            if (auditevent == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }

            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<AuditEvent>(await ReadAsStringAsync(auditevent));
            return result;
        }

        public async Task<List<SurveyTask>> GetTaskForUser(UserTask task)
        {
            var surveytasks = await _httpService.SendAsync("api/audituser/getTaskForUser/", task, HttpMethod.Put);
            if (surveytasks == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }
            var result =
                Newtonsoft.Json.JsonConvert.DeserializeObject<List<SurveyTask>>(
                    await ReadAsStringAsync(surveytasks));
            return result;
        }

        public async Task<List<UploadFileDetails>> UploadAuditImages(List<byte[]> TheRawImageBytes)
        {
            // Results are collected in upload order, one entry per image. An empty input list
            // sends no requests and returns an empty list.
            List<UploadFileDetails> uploaddata = new List<UploadFileDetails>();

            // Each image is sent as its own multipart request, so N images mean N round trips, one
            // after another.
            foreach (var theRawImageData in TheRawImageBytes)
            {
                var requestContent = new MultipartFormDataContent();
                requestContent.Add(new StringContent("1"), "keyValue");
                // Every image is sent in the profile_pic form field under the fixed file name
                // audit.jpg. The other three fields are plain string parts.
                requestContent.Add(new ByteArrayContent(theRawImageData, 0, theRawImageData.Length), "profile_pic", "audit.jpg");
                requestContent.Add(new StringContent(Config.AuditFileUploadLocation), "uploadLocation");
                requestContent.Add(new StringContent("Mobile"), "folderName");

                var response = await _httpService.PostAsync("api/common/uploadFiles/", requestContent);
                // A failure on any image returns null for the whole batch. Details for images
                // uploaded in earlier iterations are then not handed back to the caller.
                if (response == null)
                {
                    SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                    return null;
                }
                var result = Newtonsoft.Json.JsonConvert.DeserializeObject<List<UploadFileDetails>>(await ReadAsStringAsync(response));
                // Only the first entry of the server's list is kept for each image. An empty list
                // throws ArgumentOutOfRangeException, and a null body (which ReadAsStringAsync
                // turns into a null result) throws NullReferenceException.
                uploaddata.Add(result[0]);
            }
            return uploaddata;
        }

        public async Task<List<UploadFileDetails>> GetAuditImageDetails(int auditid)
        {
            var audittypes = await _httpService.GetAsync<string>(string.Format("api/auditevent/getimagefiledetails/{0}", auditid));
            if (audittypes == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }

            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<List<UploadFileDetails>>(await ReadAsStringAsync(audittypes));
            return result;
        }

        /// <summary>
        /// Not async: it returns HttpService's task directly. The url passes through unchanged, so
        /// it must be absolute, because DownloadRequest neither prefixes Config.BaseUrl nor adds
        /// DefaultHeader.
        /// </summary>
        public Task<byte[]> DownloadImage(string url)
        {
            return _httpService.DownloadRequest(url);
        }

        public async Task<Response> UpdateImageUploadDetails(List<UploadFileDetails> fileuploaddata)
        {
            var editres =
                await _httpService.SendAsync("api/auditevent/saveimagefiledetails/", fileuploaddata, HttpMethod.Post);
            if (editres == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }
            var anonymousType = new Response();
            var result =
                Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(await ReadAsStringAsync(editres), anonymousType);
            return result;
        }

        private async Task<List<AuditUser>> _GetAuditTargets(Filter criteria)
        {
            // The Filter goes as a PUT body, the same pattern Search and the dashboard calls use.
            var auditevents = await _httpService.SendAsync("api/audituser/getaudittargetemployees/", criteria, HttpMethod.Put);
            if (auditevents == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<List<AuditUser>>(await ReadAsStringAsync(auditevents));
            return result;
        }

        private async Task<List<Dashboard>> _getDashboardData(Ralvavex.RenroZo.Audit.Model.Filter criteria)
        {
            var auditevents = await _httpService.SendAsync("api/auditevent/getdashboarddata/", criteria, HttpMethod.Put);
            if (auditevents == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Dashboard>>(await ReadAsStringAsync(auditevents));
            return result;

        }

        public void LogError(CustomException errorinfo)
        {
            // The returned task is not awaited. LogError therefore returns before the request
            // finishes, its result or exception is not observed, and no InvalidSession message is
            // sent.
            _httpService.SendAsync("api/exception/logexception/", errorinfo, HttpMethod.Post);
        }

        public async Task<SearchResponse> GetDashBoarddetails(Filter filter)
        {
            // Same filter-as-PUT-body pattern as Search, against the event-list endpoint, and it
            // returns the same SearchResponse shape.
            var auditevents = await _httpService.SendAsync("api/auditevent/getauditeventlist/", filter, HttpMethod.Put);
            if (auditevents == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<SearchResponse>(await ReadAsStringAsync(auditevents));
            return result;
        }

        public void SendMessage(MessageType type, string message = "", object messagedata = null)
        {
            // Resolves the messenger on every call and publishes with this service as the sender.
            // By default the message text is empty and the data is null.
            Mvx.Resolve<IMvxMessenger>().Publish(new AuditEventMessage(this, type, message, messagedata));
        }
        private async Task<string> ReadAsStringAsync(HttpResponseMessage message)
        {
            var result = await message.Content.ReadAsStringAsync();
            // Three body forms count as no data: the quoted text 'null', JSON null, and an empty
            // or null string. Example: a 200 response whose body is null still publishes
            // InvalidSession, even though the HTTP call succeeded.
            if (result == "'null'" || result == "null" || string.IsNullOrEmpty(result))
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return "null"; // deserializes to null for the caller
            }
            return result;
        }

        public async Task<List<Category>> GetCategories(string custId, int userid, string categorytype)
        {

            var categories = await _httpService.GetAsync<string>(string.Format("api/audittemplate/getcategorylist/{0}/{1}/{2}", custId, userid, categorytype));
            if (categories == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Category>>(await ReadAsStringAsync(categories));
            return result;
        }

        public async Task<Response> DeleteImageDetails(int ImageId)
        {
            // The DELETE carries the image id in the path and sends no body.
            var request = await _httpService.DeleteAsync<Ralvavex.RenroZo.Audit.Model.AuditResponse>(string.Format("api/auditevent/deleteimagefiledetails/{0}", ImageId));

            if (request == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }
            var anonymousType = new Response();
            var result =
                Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(await ReadAsStringAsync(request), anonymousType);
            return result;
        }

        public async Task<AuditReview> GetAuditReview(int auditId)
        {
            var review = await _httpService.GetAsync<string>(string.Format("api/auditevent/getauditreview/{0}/", auditId));
            if (review == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<AuditReview>(await ReadAsStringAsync(review));
            return result;
        }

        public async Task<Models.AuditResponse> UpdateAuditReviewComment(AuditReview review)
        {
            var response = await _httpService.SendAsync("api/auditevent/updatereviewcomment/", review, HttpMethod.Post);
            if (response == null)
            {
                SendMessage(EvriRia.Core.Messages.MessageType.InvalidSession);
                return null;
            }
            // The instance only supplies the type. The reply is read as Models.AuditResponse, the
            // same type SaveAudit returns.
            var anonymousType = new Models.AuditResponse();
            var result =
                Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(await ReadAsStringAsync(response), anonymousType);
            return result;
        }
    }

    /// <summary>
    /// Reply shape for the update and delete calls above. StatusCode is filled from the JSON body,
    /// not from the HTTP response.
    /// </summary>
    public class Response
    {
        public string Content { get; set; }
        public int StatusCode { get; set; }
    }
}
