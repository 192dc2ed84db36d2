/*
 * Runs the survey task flow. In survey mode a logged-in user opens a notified task, answers its
 * single question and submits it, and the tests check the stored audit and the tasks that remain.
 * A further test checks a supervisor's empty target list. SurveyMode sets the static Settings
 * flags and Config.CategoryTypenName after the home badge has loaded, and OpenTask picks a task by
 * auditee and waits for its questionnaire and type fields. Those statics stay set for whatever
 * runs next in the same process. The server's Seed is read to confirm a submission and written to
 * mark a task as already done.
 */
using System.Linq;
using EvriRia.Core.Services;
using EvriRia.Core.ViewModels;
using EvriRia.ServerStub;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EvriRia.Tests
{
    public class SurveyTests
    {
        // Logged in, home loaded with its badge, and the Survey button pressed as HomeFragment does.
        private static MainViewModel SurveyMode(PhoneSession phone)
        {
            var main = phone.Login();
            PhoneSession.Wait(() => main.Home.BadgeCount, "the survey badge");
            Core.Helpers.Settings.IsSurvey = true;
            Core.Helpers.Settings.IsAudit = false;
            Config.CategoryTypenName = "Survey";
            return main;
        }

        private static AuditEventViewModel OpenTask(PhoneSession phone, AuditSearchResultViewModel tasks, string person)
        {
            // Single needs exactly one task for the person, so a missing or duplicated task fails
            // here.
            tasks.ItemSelectedCommand.Execute(tasks.Items.Single(i => i.Auditee == person));
            var survey = phone.Shown<AuditEventViewModel>();
            PhoneSession.Wait(() => survey.AuditEvent.Questionnaire != null && survey.AuditEvent.Type.Fields != null, "the survey");
            return survey;
        }

        [Fact]
        public void ANotifiedTaskIsSurveyedAndCompleted()
        {
            using (var phone = new PhoneSession())
            {
                SurveyMode(phone).ShowNotification();
                var tasks = phone.Shown<AuditSearchResultViewModel>();
                // Both tasks share template and type description and differ only by auditee.
                Assert.Equal(new[] { ("30 Day Check-in", "30 Days After Hire", "Beth Cole"), ("30 Day Check-in", "30 Days After Hire", "Carl Diaz") },
                    tasks.Items.Select(i => (i.TemplateName, i.AuditTypeDescription, i.Auditee)));

                var survey = OpenTask(phone, tasks, "Beth Cole");
                // The first task's event must carry template 103, type 12 and the auditee's user
                // ID.
                Assert.Equal((103, 12, "E1002"), (survey.AuditEvent.TemplateId, survey.AuditEvent.Type.TypeId, survey.AuditEvent.Auditee.Single().UserNameId));
                var question = survey.Questionnaire.Single();
                // Answering with the first option is enough to submit, after which the stored
                // audit for survey task 1 must have status 4.
                question.SelectedResponse = question.ResponseOptions[0];
                survey.OnSubmitAudit.Execute(null);
                phone.WaitFor("Closed: AuditEventViewModel");
                var stored = phone.Server.Services.GetRequiredService<Seed>().Audits.Single(a => a.SurveyTaskId == 1);
                Assert.Equal(4, stored.StatusId);
            }
        }

        [Fact]
        public void AfterCompletionTheRemainingTasksAreListedAndOpenOnTheirType()
        {
            using (var phone = new PhoneSession())
            {
                var main = SurveyMode(phone);
                main.ShowNotification();
                var survey = OpenTask(phone, phone.Shown<AuditSearchResultViewModel>(), "Beth Cole");
                survey.Questionnaire.Single().SelectedResponse = survey.Questionnaire.Single().ResponseOptions[0];
                survey.OnSubmitAudit.Execute(null);

                // The pattern returns the list only once it holds a single task, so the wait keeps
                // polling until the completed task has dropped out.
                var remaining = PhoneSession.Wait(() => phone.Presenter.Current is AuditSearchResultViewModel r && r != null && r.Items.Count == 1 ? r : null, "the remaining tasks");
                Assert.Equal("Carl Diaz", remaining.Items.Single().Auditee);
                Assert.Equal(12, OpenTask(phone, remaining, "Carl Diaz").AuditEvent.Type.TypeId);

                // The first ShowNotification makes MainViewModel reload the tasks and change
                // BadgeFilter, so the old value is kept to detect that; the second call then lists
                // the reloaded tasks.
                var before = AuditBaseViewModel.BadgeFilter;
                main.ShowNotification();
                PhoneSession.Wait(() => AuditBaseViewModel.BadgeFilter != before, "MainViewModel to reload the tasks");
                main.ShowNotification();
                var listed = phone.Shown<AuditSearchResultViewModel>();
                Assert.Equal(new[] { ("30 Day Check-in", "Carl Diaz") }, listed.Items.Select(i => (i.TemplateName, i.Auditee)));
                Assert.Equal(12, OpenTask(phone, listed, "Carl Diaz").AuditEvent.Type.TypeId);
            }
        }

        [Fact]
        public void NotificationsListTheTasksAsTheServerHasThemNow()
        {
            using (var phone = new PhoneSession())
            {
                var main = SurveyMode(phone);
                var seed = phone.Server.Services.GetRequiredService<Seed>();
                // A status 4 audit for survey task 1 is added straight to the seed, so the list
                // must leave that task out and show only the other auditee.
                lock (seed)
                    seed.Audits.Add(new StoredAudit { AuditId = 60, CustId = "ACME", Facility = "DAL1", TemplateId = 103, SurveyTaskId = 1, StatusId = 4 });
                main.ShowNotification();
                Assert.Equal(new[] { "Carl Diaz" }, phone.Shown<AuditSearchResultViewModel>().Items.Select(i => i.Auditee));
            }
        }

        [Fact]
        public void ASupervisorWithoutTasksSeesAnEmptyTargetListAndCanSearchIt()
        {
            using (var phone = new PhoneSession())
            {
                Config.CategoryTypenName = "Survey";
                var survey = phone.NewAudit("New Hire", "30 Day Check-in", "kbrown", "audit456");
                survey.SelectTarget.Execute(null);
                var targets = phone.Shown<TargetLookupViewModel>();
                // The target list must load empty, and a search text must still leave it empty
                // rather than fail.
                Assert.Empty(PhoneSession.Wait(() => targets.AuditTargets, "the targets"));
                targets.SearchText = "cole";
                Assert.Empty(targets.AuditTargets);
            }
        }
    }
}
