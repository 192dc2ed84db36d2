/*
 * Drives the audit search screens end to end through a PhoneSession. It covers a search with the
 * default criteria, the alerts for no results and for an audit the user may not open, the
 * server-down error, and submitting a review on a found audit. Each test logs in and opens the
 * search view through Search, runs SearchCommand, and then picks a row from the shown
 * AuditSearchResultViewModel with Open. Outcomes are read from the view model now current on
 * phone.Presenter and from the messages the session records, either waited for with WaitFor or
 * read from Said. Stopping phone.Server is how each failure path is produced.
 */
using System;
using System.Linq;
using EvriRia.Core.ViewModels;
using Xunit;

namespace EvriRia.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// Logs in before ShowSearch because the search is reached from the logged-in main view,
        /// and Shown then hands back the search view model the presenter displayed.
        /// </summary>
        private static AuditSearchViewModel Search(PhoneSession phone)
        {
            phone.Login().ShowSearch();
            return phone.Shown<AuditSearchViewModel>();
        }

        /// <summary>
        /// Single needs exactly one row with the reference, so a missing or repeated reference
        /// fails the test here. Waiting on the reviews before returning lets callers read review
        /// fields without racing their load.
        /// </summary>
        private static AuditEventViewModel Open(PhoneSession phone, AuditSearchResultViewModel result, string reference)
        {
            result.ItemSelectedCommand.Execute(result.Items.Single(i => i.AuditReference == reference));
            var audit = phone.Shown<AuditEventViewModel>();
            PhoneSession.Wait(() => audit.AuditEvent.Reviews, "the review");
            return audit;
        }

        [Fact]
        public void SearchListsTheMatchingAuditsAndOpensOne()
        {
            using (var phone = new PhoneSession())
            {
                var search = Search(phone);
                search.SearchCommand.Execute(null);
                var result = phone.Shown<AuditSearchResultViewModel>();
                // With the default criteria AUD-000004 must be left out, so the search filters
                // rather than returning every seeded audit.
                Assert.Equal(new[] { "AUD-000001", "AUD-000002", "AUD-000003", "AUD-000005" }, result.Items.Select(i => i.AuditReference));

                var audit = Open(phone, result, "AUD-000001");
                Assert.Equal(("Submitted", "Alan Park"), (audit.AuditStatus, audit.AuditEvent.Auditee.Single().Name));
                // The first two descriptions keep a leading asterisk, and their order is part of
                // what is checked.
                Assert.Equal(new[] { "* Does the count match the system?", "* Is the location labeled?", "Comments" }, audit.Questionnaire.Select(q => q.Description));
                // This audit's single detail must show the license plate field and hide the order
                // number field.
                Assert.True(audit.Details.Single().IsLicensePlateVisible && !audit.Details.Single().IsOrderNumberVisible);
                // The images are waited on before Single, which would throw on an empty
                // collection.
                PhoneSession.Wait(() => audit.TheImages.Count, "the pictures");
                // Only a fixed four-byte prefix of the single image is compared.
                Assert.Equal(new byte[] { 137, 80, 78, 71 }, audit.TheImages.Single().AuditImage.Take(4));
            }
        }

        [Fact]
        public void NoResultsAndNoAccessAlertAndAFailedSearchIsReported()
        {
            using (var phone = new PhoneSession())
            {
                var search = Search(phone);
                // A date of yesterday must match nothing: the search raises an alert and the
                // search view stays current instead of moving on.
                search.AuditDate = DateTime.Today.AddDays(-1);
                search.SearchCommand.Execute(null);
                phone.WaitFor("Alert: No Audits found for the search");
                Assert.Same(search, phone.Presenter.Current);

                // With today's date the search succeeds, but AUD-000005 may not be opened by this
                // user, so selecting it alerts and leaves the result list current.
                search.AuditDate = DateTime.Today;
                search.SearchCommand.Execute(null);
                var result = phone.Shown<AuditSearchResultViewModel>();
                result.ItemSelectedCommand.Execute(result.Items.Single(i => i.AuditReference == "AUD-000005"));
                phone.WaitFor("Alert: You are not authorized to view this Audit.");
                Assert.Same(result, phone.Presenter.Current);

                // The same search with the server stopped must surface the generic error text
                // rather than an alert.
                phone.Server.StopAsync().Wait();
                search.SearchCommand.Execute(null);
                phone.WaitFor("Error: Ooops!!!! Something went wrong.");
            }
        }

        [Fact]
        public void AReviewNeedsCommentsAndASignatureAndCompletesTheAudit()
        {
            using (var phone = new PhoneSession())
            {
                var search = Search(phone);
                search.AuditRef = "AUD-000001";
                search.SearchCommand.Execute(null);
                var result = phone.Shown<AuditSearchResultViewModel>();
                var audit = Open(phone, result, "AUD-000001");
                // The review section must be visible before a review can be entered.
                Assert.False(audit.HideReview);

                // Only the employee comment is set, so the submit is refused until the supervisor
                // comment and a signature are also present.
                audit.EmployeeComment.ReviewComment = "Counted with me";
                audit.SubmitReview.Execute(null);
                phone.WaitFor("Alert: Review cannot be submitted without comments and signature");

                audit.SupervisorComment.ReviewComment = "Good count";
                audit.SignatureBytes = new byte[] { 1, 2, 3 };
                audit.SubmitReview.Execute(null);
                // A successful submit both alerts and closes the audit view, leaving the result
                // list the test still holds usable.
                phone.WaitFor("Alert: Audit completed with review");
                phone.WaitFor("Closed: AuditEventViewModel");

                // The signature is waited on separately, since Open waits only for the reviews.
                var reopened = Open(phone, result, "AUD-000001");
                PhoneSession.Wait(() => reopened.SignatureBytes?.Length, "the signature");
                // Status moves from Submitted to Completed, and both comments and the signature
                // bytes must come back unchanged.
                Assert.Equal(("Completed", "Counted with me", "Good count"), (reopened.AuditStatus, reopened.EmployeeComment.ReviewComment, reopened.SupervisorComment.ReviewComment));
                Assert.Equal(new byte[] { 1, 2, 3 }, reopened.SignatureBytes);
            }
        }

        [Fact]
        public void AReviewThatCannotBeSavedLeavesTheAuditSubmitted()
        {
            using (var phone = new PhoneSession())
            {
                var search = Search(phone);
                search.AuditRef = "AUD-000001";
                search.SearchCommand.Execute(null);
                var audit = Open(phone, phone.Shown<AuditSearchResultViewModel>(), "AUD-000001");
                audit.EmployeeComment.ReviewComment = "Counted with me";
                audit.SupervisorComment.ReviewComment = "Good count";
                audit.SignatureBytes = new byte[] { 1, 2, 3 };
                // The server stops only after the review is fully filled in, so the save itself is
                // the only step that can fail.
                phone.Server.StopAsync().Wait();
                audit.SubmitReview.Execute(null);
                phone.WaitFor("Alert: Saving this audit has failed");
                // The success alert must be absent and the status left at Submitted, so a failed
                // save changes nothing on the phone.
                Assert.DoesNotContain("Audit completed with review", phone.Said);
                Assert.Equal("Submitted", audit.AuditStatus);
            }
        }
    }
}
