// Stand-in for the EvriRia REST server (Config.BaseUrl, and Config.SiteUrl for image downloads), which cannot be
// had here. It listens on 127.0.0.1, loads its data from seed.json at start and keeps it in memory; every answer
// is computed from that data and the request. Routes are the ones AuditService and UserContextService call.
// Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvriRia.Core.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Ralvavex.RenroZo.Audit.Model;
using Ralvavex.RenroZo.UserManagement.Model.User;
using AuditResponse = EvriRia.Core.Models.AuditResponse;
using AuditUser = EvriRia.Core.Models.AuditUser;
using UserPreference = Ralvavex.RenroZo.Audit.Model.UserPreference;
using ValueDescription = EvriRia.Core.Models.ValueDescription;

namespace EvriRia.ServerStub
{
    public class SeedUser
    {
        public string Password { get; set; }
        public List<string> CustIds { get; set; }
        public User User { get; set; }
    }

    public class FacilityRow : ValueDescription
    {
        public string CustId { get; set; }
    }

    public class CategoryRow : Category
    {
        public string CustId { get; set; }
    }

    public class ItemRow : Detail
    {
        public string CustId { get; set; }
        public string Facility { get; set; }
    }

    public class StoredAudit : AuditEvent
    {
        public int DaysAgo { get; set; }
    }

    public class Seed
    {
        public List<SeedUser> Users { get; set; }
        public List<Customer> Customers { get; set; }
        public List<FacilityRow> Facilities { get; set; }
        public List<UserPreference> Preferences { get; set; }
        public List<CategoryRow> Categories { get; set; }
        public List<AuditType> AuditTypes { get; set; }
        public List<AuditEventTemplate> Templates { get; set; }
        public List<AuditUser> Employees { get; set; }
        public List<ItemRow> Items { get; set; }
        public List<SurveyRules> SurveyRules { get; set; }
        public List<SurveyTask> SurveyTasks { get; set; }
        public List<StoredAudit> Audits { get; set; }
        public List<UploadFileDetails> Files { get; set; }
        public List<AuditReview> Reviews { get; set; } = new List<AuditReview>();
        public List<CustomException> Exceptions { get; set; } = new List<CustomException>();
    }

    public static class ServerStub
    {
        private static readonly string[] StatusNames = { "", "In Progress", "Submitted", "In Review", "Completed" };

        public static void Main(string[] args)
        {
            var app = Create(args, Path.Combine(AppContext.BaseDirectory, "seed.json"));
            app.Run();
        }

        public static WebApplication Create(string[] args, string seedFile)
        {
            var data = JsonConvert.DeserializeObject<Seed>(File.ReadAllText(seedFile));
            foreach (var audit in data.Audits)
                audit.AuditDate = DateTime.Today.AddDays(-audit.DaysAgo).AddHours(9);
            var sessions = new Dictionary<string, (int UserId, DateTime Expiry)>();

            var builder = WebApplication.CreateBuilder(args);
            builder.Services.AddSingleton(data);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
                builder.WebHost.UseUrls("http://127.0.0.1:5080");
            var app = builder.Build();

            int? SessionUser(HttpRequest request)
            {
                lock (sessions)
                {
                    if (sessions.TryGetValue(request.Headers["Token"].ToString(), out var session) && session.Expiry > DateTime.Now
                        && request.Headers["UserId"].ToString() == session.UserId.ToString())
                        return session.UserId;
                    return null;
                }
            }

            SeedUser UserOf(int userId) => data.Users.First(u => u.User.UserId == userId);

            app.MapPut("api/security/Authenticate", async (HttpRequest request) =>
            {
                var credential = await Body<Credential>(request);
                var user = data.Users.FirstOrDefault(u => string.Equals(u.User.UserName, credential?.Username, StringComparison.OrdinalIgnoreCase) && u.Password == credential?.Password);
                if (user == null)
                    return Json(new LoginStatus { Status = false, StatusCode = System.Net.HttpStatusCode.Unauthorized, Message = "Invalid user name or password" });
                var token = Guid.NewGuid().ToString("N");
                lock (sessions)
                    sessions[token] = (user.User.UserId, DateTime.Now.AddSeconds(user.User.TokenExpiryInSeconds));
                return Json(new LoginStatus { Status = true, StatusCode = System.Net.HttpStatusCode.OK, Token = token, User = user.User });
            });

            // Every other api route needs a live session; the 401 makes the app report an invalid session.
            app.Use(async (context, next) =>
            {
                var path = context.Request.Path.Value ?? "";
                var open = path.StartsWith("/api/security/", StringComparison.OrdinalIgnoreCase);
                var download = path.StartsWith("/common/templates/", StringComparison.OrdinalIgnoreCase);
                if (!open && !download && SessionUser(context.Request) == null)
                {
                    context.Response.StatusCode = 401;
                    return;
                }
                await next();
            });

            List<Customer> CustomersOf(int userId) =>
                data.Customers.Where(c => UserOf(userId).CustIds.Contains(c.CustId)).ToList();

            app.MapGet("api/user/getusercustomerswithappenvironmentkey/{userid:int}/{accessgroupid:int}", (int userid, int accessgroupid) =>
                Json(CustomersOf(userid)));

            app.MapGet("api/user/GetUserCustomers/{userid:int}", (int userid) => Json(CustomersOf(userid)));

            app.MapGet("api/user/getuserfacilities/{userid:int}/{custid}", (int userid, string custid) =>
                Json(UserOf(userid).CustIds.Contains(custid)
                    ? data.Facilities.Where(f => f.CustId == custid).Select(Copy<ValueDescription>).ToList()
                    : new List<ValueDescription>()));

            app.MapGet("api/audituser/getuserpreference/{userid:int}", (int userid) =>
            {
                lock (data)
                    return Json(data.Preferences.FirstOrDefault(p => p.UserId == userid) ?? new UserPreference { UserId = userid });
            });

            app.MapPut("api/audituser/updateuserpreference", async (HttpRequest request) =>
            {
                var preference = await Body<UserPreference>(request);
                lock (data)
                {
                    data.Preferences.RemoveAll(p => p.UserId == preference.UserId);
                    data.Preferences.Add(preference);
                }
                return Json(new EvriRia.Core.Services.Response { StatusCode = 200, Content = "Preference updated" });
            });

            app.MapGet("api/audittemplate/getcategorylist/{custid}/{userid:int}/{categorytype}", (string custid, int userid, string categorytype) =>
                Json(data.Categories.Where(c => c.CustId == custid && (categorytype == "All" || c.CategoryTypeName == categorytype))
                    .Select(Copy<Category>).ToList()));

            app.MapGet("api/audittemplate/gettemplatebyid/{templateid:int}/Get", (int templateid) =>
                Json(data.Templates.FirstOrDefault(t => t.TemplateId == templateid) ?? new AuditEventTemplate()));

            app.MapGet("api/audittype/gettype/{typeid:int}/{facility}", (int typeid, string facility) =>
                Json(data.AuditTypes.FirstOrDefault(t => t.TypeId == typeid) ?? new AuditType()));

            bool InRange(DateTime date, Filter filter) =>
                (string.IsNullOrEmpty(filter.StartDate) || date.Date >= Day(filter.StartDate))
                && (string.IsNullOrEmpty(filter.EndDate) || date.Date <= Day(filter.EndDate));

            AuditType TypeOf(int typeId) => data.AuditTypes.FirstOrDefault(t => t.TypeId == typeId) ?? new AuditType { TypeId = typeId };

            app.MapPut("api/auditevent/getdashboarddata", async (HttpRequest request) =>
            {
                var filter = await Body<Filter>(request);
                lock (data)
                {
                    return Json(data.Templates.Where(t => t.CustId == filter.CustId).Select(t =>
                    {
                        var type = TypeOf(t.AuditTypeId);
                        var audits = data.Audits.Where(a => a.TemplateId == t.TemplateId && a.Facility == filter.Facility && InRange(a.AuditDate, filter)).ToList();
                        return new Dashboard
                        {
                            TemplateId = t.TemplateId,
                            TemplateName = t.Name,
                            AuditTypeId = t.AuditTypeId,
                            AuditCategoryId = type.CategoryId,
                            TypeName = type.Description,
                            TypeDailyTarget = (int)type.DailyTarget,
                            TypeWeeklyTarget = (int)type.WeeklyTarget,
                            CategoryTypeName = type.CategoryType,
                            IsTemplateActive = t.EnableTemplate && !t.IsDisabled,
                            IsConfidential = t.IsConfidential,
                            CountTotal = audits.Count,
                            CountPass = audits.Count(a => a.AuditResult == "P"),
                            CountFailed = audits.Count(a => a.AuditResult == "F"),
                            CountInProgress = audits.Count(a => a.StatusId == 1),
                            CountSubmitted = audits.Count(a => a.StatusId == 2),
                            ReviewInProgress = audits.Count(a => a.StatusId == 3),
                            ReviewSignOff = audits.Count(a => a.StatusId == 4)
                        };
                    }).ToList());
                }
            });

            // An audit of a confidential template is open only to its auditor and its leaders.
            SearchResponse Find(Filter filter, int userId)
            {
                var userName = UserOf(userId).User.UserName;
                bool Leads(AuditEvent a) => (a.Leaders ?? new List<Ralvavex.RenroZo.Audit.Model.AuditUser>()).Any(l => l.UserNameId == userName);
                lock (data)
                {
                    var rows = data.Audits.Where(a => a.CustId == filter.CustId && a.Facility == filter.Facility
                            && (!string.IsNullOrEmpty(filter.AuditNumber) ? (a.AuditReference ?? "").Contains(filter.AuditNumber) : InRange(a.AuditDate, filter))
                            && (filter.StatusId == 0 || a.StatusId == filter.StatusId)
                            && (string.IsNullOrEmpty(filter.Result) || filter.Result == "A" || a.AuditResult == filter.Result)
                            && (!filter.Salted || a.Salted)
                            && (!filter.FetchOnlyAsLeader || Leads(a)))
                        .Select(a =>
                        {
                            var template = data.Templates.First(t => t.TemplateId == a.TemplateId);
                            var type = TypeOf(template.AuditTypeId);
                            var open = !template.IsConfidential || a.Auditor?.UserNameId == userName
                                       || Leads(a);
                            return new Filter
                            {
                                AuditId = a.AuditId,
                                AuditReference = a.AuditReference,
                                TemplateId = a.TemplateId,
                                TemplateName = template.Name,
                                AuditTypeDescription = type.Description,
                                CategoryFilter = type.CategoryId.ToString(),
                                CategoryTypeName = type.CategoryType,
                                Auditee = string.Join(", ", (a.Auditee ?? new List<Ralvavex.RenroZo.Audit.Model.AuditUser>()).Select(u => u?.Name)),
                                Auditor = a.Auditor?.Name,
                                AuditDate = a.AuditDate,
                                StatusId = a.StatusId,
                                Status = StatusNames[Math.Min(Math.Max(a.StatusId, 0), 4)],
                                Result = a.AuditResult,
                                Salted = a.Salted,
                                CanAccess = open ? 1 : 0
                            };
                        }).ToList();
                    return new SearchResponse { Result = rows, RecordCount = rows.Count };
                }
            }

            app.MapPut("api/auditevent/getauditeventlist", async (HttpRequest request) => Json(Find(await Body<Filter>(request), SessionUser(request).Value)));
            app.MapPut("api/auditevent/search", async (HttpRequest request) => Json(Find(await Body<Filter>(request), SessionUser(request).Value)));

            app.MapPost("api/auditevent/save", async (HttpRequest request) =>
            {
                var audit = await Body<StoredAudit>(request);
                lock (data)
                {
                    audit.AuditId = data.Audits.Select(a => a.AuditId).DefaultIfEmpty(0).Max() + 1;
                    audit.AuditReference = "AUD-" + audit.AuditId.ToString("000000");
                    audit.CreatedDate = DateTime.Now;
                    data.Audits.Add(audit);
                    return Json(new AuditResponse { Status = (int)StatusCode.SUCCESS, ReturnValue = audit, SuccessMessage = "Audit " + audit.AuditReference + " created" });
                }
            });

            app.MapPut("api/auditevent/update", async (HttpRequest request) =>
            {
                var audit = await Body<StoredAudit>(request);
                lock (data)
                {
                    var index = data.Audits.FindIndex(a => a.AuditId == audit.AuditId);
                    if (index < 0)
                        return Json(new AuditResponse { Status = (int)StatusCode.FAILURE, FailureMessage = "Audit " + audit.AuditId + " not found" });
                    audit.ModifiedDate = DateTime.Now;
                    data.Audits[index] = audit;
                    return Json(new AuditResponse { Status = (int)StatusCode.SUCCESS, ReturnValue = audit, SuccessMessage = "Audit " + audit.AuditReference + " updated" });
                }
            });

            app.MapGet("api/auditevent/getaudit/{auditid:int}", (int auditid) =>
            {
                lock (data)
                {
                    var stored = data.Audits.FirstOrDefault(a => a.AuditId == auditid);
                    if (stored == null)
                        return Json(new AuditEvent());
                    var audit = Copy<AuditEvent>(stored);
                    audit.Type = TypeOf(stored.Type?.TypeId ?? 0);
                    return Json(audit);
                }
            });

            app.MapGet("api/auditevent/getauditreview/{auditid:int}", (int auditid) =>
            {
                lock (data)
                    return Json(data.Reviews.FirstOrDefault(r => r.AuditId == auditid)
                                ?? new AuditReview { AuditId = auditid, AuditeeSignature = "", Comments = new List<AuditComment>() });
            });

            app.MapPost("api/auditevent/updatereviewcomment", async (HttpRequest request) =>
            {
                var review = await Body<AuditReview>(request);
                lock (data)
                {
                    data.Reviews.RemoveAll(r => r.AuditId == review.AuditId);
                    data.Reviews.Add(review);
                }
                return Json(new AuditResponse { Status = (int)StatusCode.SUCCESS, SuccessMessage = "Review saved" });
            });

            app.MapPut("api/audituser/getaudittargetemployees", async (HttpRequest request) =>
            {
                var filter = await Body<Filter>(request);
                return Json(data.Employees.Where(e => e.Facility == filter.Facility).Select(Copy<AuditUser>).ToList());
            });

            // The items whose scannable field (Field.Name, "Wave" being WaveNumber) holds the scanned value.
            app.MapPut("api/auditevent/getdetails", async (HttpRequest request) =>
            {
                var param = await Body<ProcRequestParamExt>(request);
                var field = param.auditType?.Fields?.FirstOrDefault(f => f.IsScannable);
                var property = field == null ? null : typeof(Detail).GetProperty(field.Name == "Wave" ? "WaveNumber" : field.Name);
                return Json(data.Items.Where(i => property != null && i.CustId == param.custId && i.Facility == param.facility
                                                  && string.Equals(property.GetValue(i)?.ToString(), field.Value, StringComparison.OrdinalIgnoreCase))
                    .Select(Copy<Detail>).ToList());
            });

            // A task stays open until an audit with its SurveyTaskId is saved completed.
            app.MapPut("api/audituser/getTaskForUser", async (HttpRequest request) =>
            {
                var task = await Body<UserTask>(request);
                lock (data)
                {
                    return Json(data.SurveyTasks.Where(t => t.SuperVisorId == task.UserId && t.CustId == task.CustId && t.Facility == task.Facility
                                                            && (task.AuditTemplateId == 0 || t.AuditTemplateId == task.AuditTemplateId)
                                                            && !data.Audits.Any(a => a.SurveyTaskId == t.SurveyTaskId && a.StatusId == 4))
                        .Select(t =>
                        {
                            var row = Copy<SurveyTask>(t);
                            var template = data.Templates.First(x => x.TemplateId == t.AuditTemplateId);
                            row.TemplateName = template.Name;
                            row.AuditTypeId = template.AuditTypeId;
                            row.SurveyRuleName = data.SurveyRules.FirstOrDefault(r => r.RuleId == t.SurveyRuleId)?.RuleDisplayName;
                            row.CanAccess = 1;
                            return row;
                        }).ToList());
                }
            });

            app.MapPost("api/common/uploadFiles", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                var file = form.Files["profile_pic"];
                var content = new MemoryStream();
                await file.CopyToAsync(content);
                var stored = new UploadFileDetails
                {
                    FileName = Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName),
                    DisplayFileName = file.FileName,
                    FilePath = form["uploadLocation"],
                    FolderName = form["folderName"],
                    FileSizeInBytes = content.Length,
                    Status = true,
                    StreamContent = content.ToArray()
                };
                lock (data)
                    data.Files.Add(stored);
                return Json(new List<UploadFileDetails> { Describe(stored) });
            });

            app.MapPost("api/auditevent/saveimagefiledetails", async (HttpRequest request) =>
            {
                var details = await Body<List<UploadFileDetails>>(request);
                lock (data)
                {
                    foreach (var detail in details)
                    {
                        var stored = data.Files.First(f => f.FileName == detail.FileName);
                        stored.KeyValue = detail.KeyValue;
                        stored.FileType = detail.FileType;
                        stored.UploadId = data.Files.Max(f => f.UploadId) + 1;
                    }
                }
                return Json(new EvriRia.Core.Services.Response { StatusCode = 200, Content = details.Count + " file(s) linked" });
            });

            app.MapGet("api/auditevent/getimagefiledetails/{auditid:int}", (int auditid) =>
            {
                lock (data)
                    return Json(data.Files.Where(f => f.UploadId > 0 && f.KeyValue == auditid).Select(Describe).ToList());
            });

            app.MapDelete("api/auditevent/deleteimagefiledetails/{id:int}", (int id) =>
            {
                lock (data)
                {
                    var removed = data.Files.RemoveAll(f => f.UploadId == id && id > 0);
                    return Json(new EvriRia.Core.Services.Response { StatusCode = removed > 0 ? 200 : 404, Content = removed + " file(s) deleted" });
                }
            });

            app.MapPost("api/exception/logexception", async (HttpRequest request) =>
            {
                var exception = await Body<CustomException>(request);
                lock (data)
                    data.Exceptions.Add(exception);
                Console.WriteLine("Exception " + exception.ReferenceNumber + " from user " + exception.UserId + " (" + exception.UserAgent + "): " + exception.ExceptionDetails);
                return Json(new EvriRia.Core.Services.Response { StatusCode = 200, Content = exception.ReferenceNumber });
            });

            app.MapGet("common/templates/ViewUploadFile.aspx", (HttpRequest request) =>
            {
                bool live;
                lock (sessions)
                    live = sessions.TryGetValue(request.Query["TK"].ToString(), out var session) && session.Expiry > DateTime.Now;
                UploadFileDetails file;
                lock (data)
                    file = data.Files.FirstOrDefault(f => f.FileName == request.Query["FileName"]);
                if (!live)
                    return Results.StatusCode(401);
                return file == null ? Results.NotFound() : Results.Bytes(file.StreamContent, file.FileType ?? "application/octet-stream");
            });

            return app;
        }

        private static UploadFileDetails Describe(UploadFileDetails file)
        {
            var copy = Copy<UploadFileDetails>(file);
            copy.StreamContent = null;
            return copy;
        }

        private static DateTime Day(string date)
        {
            return DateTime.ParseExact(date.Substring(0, 10), "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        private static T Copy<T>(object value)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }

        private static async Task<T> Body<T>(HttpRequest request)
        {
            using (var reader = new StreamReader(request.Body))
                return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
        }

        private static IResult Json(object value)
        {
            return Results.Content(JsonConvert.SerializeObject(value), "application/json");
        }
    }
}
