/*
 * Tests the category summary dashboards and the screens reached from them, against audits seeded
 * on the stub server. OpenInventory opens the Inventory category through the session and waits
 * until the daily dashboard has a total before handing it back. The tests read the counts for each
 * date range and add an audit to the shared Seed before refreshing. They also filter audits
 * through ViewChangeCommand, open a template from ShowTemplatesCommand, and check that home keeps
 * its categories when a refresh fails. Seed is locked while an audit is added to it.
 */
using System;
using System.Globalization;
using System.Linq;
using EvriRia.Core.Services;
using EvriRia.Core.ViewModels;
using EvriRia.ServerStub;
using Microsoft.Extensions.DependencyInjection;
using Ralvavex.RenroZo.Audit.Model;
using Xunit;

namespace EvriRia.Tests
{
    public class SummaryTests
    {
        /// <summary>
        /// The out parameter hands back the home view model that opened the category; callers here
        /// discard it.
        /// </summary>
        private static SummaryViewModel OpenInventory(PhoneSession phone, out HomeViewModel home)
        {
            var summary = phone.OpenCategory("Inventory", out home);
            PhoneSession.Wait(() => summary.Daily.TotalCount, "the daily counts");
            return summary;
        }

        [Fact]
        public void ACategoryShowsTheCountsOfItsAuditsInEachRange()
        {
            using (var phone = new PhoneSession())
            {
                var home = phone.Login().Home;
                PhoneSession.Wait(() => home.Categories, "the categories");
                // The categories must come back in this order for the default customer.
                Assert.Equal(new[] { "Inventory", "Safety", "New Hire" }, home.Categories.Select(c => c.AuditCategoryName));
                var culture = CultureInfo.CurrentCulture;
                // The category opens under de-DE, and the finally block restores the previous
                // culture even if Execute throws, so it cannot leak into later code on this
                // thread.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    home.ItemSelectedCommand.Execute(home.Categories[0]);
                }
                finally
                {
                    CultureInfo.CurrentCulture = culture;
                }
                var summary = phone.Shown<SummaryViewModel>();
                // IsBusy dropping marks the end of the five dashboard loads, after which the home
                // badge must read 2.
                PhoneSession.Wait(() => !summary.IsBusy, "the five dashboards");
                PhoneSession.Wait(() => home.BadgeCount, "the survey badge");
                Assert.Equal(2, home.BadgeCount);

                var daily = summary.Daily;
                // Daily expectations in tuple order: pass 1, fail 1, in progress 1, submitted 1,
                // pending review 0, completed 0, total 2, goal 2.
                Assert.Equal((1, 1, 1, 1, 0, 0, 2, 2),
                    (daily.PassCount, daily.FailCount, daily.InProgressCount, daily.SubmitedCount, daily.PendingReviewCount, daily.CompletedCount, daily.TotalCount, daily.Goal));
                // The monthly dashboard counts the same two audits against a goal of 40, and last
                // month's dashboard has none.
                Assert.Equal((2, 40), (summary.Monthly.TotalCount, summary.Monthly.Goal));
                Assert.Equal(DateTime.Today.StartOfWeek(DayOfWeek.Sunday), DateTimeExtensions.FirstDayOfCurrentWeek());
                Assert.Equal(0, summary.LastMonthly.TotalCount);

                var seed = phone.Server.Services.GetRequiredService<Seed>();
                // The new audit is dated now with result F for the same customer and facility, so
                // after the refresh the daily total must go from 2 to 3, fail from 1 to 2 and
                // pending review from 0 to 1.
                lock (seed)
                    seed.Audits.Add(new StoredAudit { AuditId = 50, CustId = "ACME", Facility = "DAL1", TemplateId = 100, StatusId = 3, AuditResult = "F", AuditDate = DateTime.Now });
                summary.RefreshCommand.Execute(null);
                PhoneSession.Wait(() => summary.Daily.TotalCount == 3, "the refreshed counts");
                Assert.Equal((2, 1), (summary.Daily.FailCount, summary.Daily.PendingReviewCount));
            }
        }

        [Fact]
        public void ViewChangeListsTheMatchingAuditsOfTheCategoryAndNothingElse()
        {
            using (var phone = new PhoneSession())
            {
                var summary = OpenInventory(phone, out _);
                // Dates are passed as yyyy/MM/dd strings spanning today to tomorrow.
                var today = DateTime.Now.ToString("yyyy/MM/dd");
                var tomorrow = DateTime.Now.AddDays(1).ToString("yyyy/MM/dd");

                // Status 3 matches nothing here, and after the fixed pause the summary must still
                // be current, so no empty result list was opened.
                summary.Daily.ViewChangeCommand.Execute(new Filter { StartDate = today, EndDate = tomorrow, StatusId = 3 });
                System.Threading.Thread.Sleep(300);
                Assert.Same(summary, phone.Presenter.Current);

                // Filtering on result A must list exactly AUD-000001 and AUD-000002.
                summary.Daily.ViewChangeCommand.Execute(new Filter { StartDate = today, EndDate = tomorrow, Result = "A" });
                var result = phone.Shown<AuditSearchResultViewModel>();
                Assert.Equal(new[] { "AUD-000001", "AUD-000002" }, result.Items.Select(i => i.AuditReference));

                phone.Server.StopAsync().Wait();
                summary.Daily.ViewChangeCommand.Execute(new Filter { StartDate = today, EndDate = tomorrow, Result = "A" });
                phone.WaitFor("Error: Ooops!!!! Something went wrong.");
            }
        }

        [Fact]
        public void ShowTemplatesListsTheActiveTemplatesOfTheCategoryAndOpensOne()
        {
            using (var phone = new PhoneSession())
            {
                var summary = OpenInventory(phone, out _);
                // Only one template name is listed, and choosing it opens an audit event on
                // template 100.
                summary.ShowTemplatesCommand.Execute(1);
                var audit = phone.Shown<AuditViewModel>();
                var templates = PhoneSession.Wait(() => audit.AvailableTemplates.Templates, "the templates");
                Assert.Equal(new[] { "Cycle Count Daily" }, templates.Select(t => t.TemplateName));

                audit.AvailableTemplates.ItemSelectedCommand.Execute(templates[0]);
                var auditEvent = phone.Shown<AuditEventViewModel>();
                Assert.Equal(100, auditEvent.AuditEvent.TemplateId);
            }
        }

        [Fact]
        public void ARefreshOrNotificationsWithoutTheServerKeepWhatHomeShows()
        {
            using (var phone = new PhoneSession())
            {
                var main = phone.Login();
                var home = main.Home;
                // The badge is waited on first, so the zero counts below come from the failed
                // refresh and not from a load that had not finished.
                PhoneSession.Wait(() => home.BadgeCount, "the survey badge");
                phone.Server.StopAsync().Wait();
                home.RefreshCommand.Execute(null);
                // After the failed refresh both the static and the home badge counts are zero, yet
                // the three categories already shown remain.
                PhoneSession.Wait(() => AuditBaseViewModel.BadgeCount == 0 && home.BadgeCount == 0, "the refresh to fail");
                Assert.Equal(3, home.Categories.Count);
                // Notifications still list two items with the server down, so they come from what
                // was loaded before it stopped.
                main.ShowNotification();
                Assert.Equal(2, phone.Shown<AuditSearchResultViewModel>().Items.Count);
            }
        }
    }
}
