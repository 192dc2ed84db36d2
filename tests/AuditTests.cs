/*
 * Drives the audit screens end to end. Each test opens a PhoneSession and walks from login to an
 * audit through its helpers. It then acts on the AuditEventViewModel's commands and checks three
 * things: the view model's state, the lines the app writes to the session output (prefixed
 * "Alert:", "Browser:" or "Closed:"), and the rows the server stub keeps in its Seed service.
 * Stored reads a saved audit straight from that seed, Answer picks a response and refreshes the
 * submit state, and ScanTheFirstPicker scans a plate and waits for its results. Every test starts
 * a fresh session and seed, so the first audit each one creates gets id 7 and reference
 * AUD-000007.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvriRia.Core.Models;
using EvriRia.Core.ViewModels;
using EvriRia.ServerStub;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Ralvavex.RenroZo.Audit.Model;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EvriRia.Tests
{
    public class AuditTests
    {
        /// <summary>
        /// Reads the seed the stub serves from rather than the app, so it shows what the server
        /// actually stored; Single throws when no audit, or more than one, has that id.
        /// </summary>
        private static StoredAudit Stored(PhoneSession phone, int auditId)
        {
            return phone.Server.Services.GetRequiredService<Seed>().Audits.Single(a => a.AuditId == auditId);
        }

        private static void Answer(AuditEventViewModel audit, string question, string response)
        {
            // EndsWith because mandatory questions carry a "* " prefix in their description;
            // Single throws if the text matches no question or several, and likewise for the
            // response text.
            var asked = audit.Questionnaire.Single(q => q.Description.EndsWith(question));
            asked.SelectedResponse = asked.ResponseOptions.Single(r => r.Response == response);
            // Recomputes HideSubmit, so the value is current when a test reads it right after
            // answering.
            audit.InvokeHideSubmit();
        }

        // A scan of LP1001 makes its items' picker the audit's target, then fills the details.
        private static void ScanTheFirstPicker(AuditEventViewModel audit)
        {
            audit.OnScan.Execute("LP1001");
            // Wait returns as soon as Auditee is non-null and Details.Count is nonzero, so both
            // results of the scan must have landed before the caller goes on.
            PhoneSession.Wait(() => audit.AuditEvent.Auditee, "the target from the scan");
            PhoneSession.Wait(() => audit.Details.Count, "the scanned details");
        }

        [Fact]
        public void ANewAuditGoesFromTemplateToSubmitted()
        {
            using (var phone = new PhoneSession())
            {
                var audit = phone.NewAudit("Inventory", "Cycle Count Daily");
                // Mandatory questions are the ones starting with "* "; the Comments question has
                // no mark.
                Assert.Equal(new[] { "* Does the count match the system?", "* Is the location labeled?", "Comments" }, audit.Questionnaire.Select(q => q.Description));
                // A fresh audit is in progress, offers the license plate scan, shows the barcode
                // and pass/fail parts, and hides the salted part.
                Assert.Equal(("In Progress", "SCAN LICENSE PLATE", false, false, true), (audit.AuditStatus, audit.ScanLabelText, audit.ShouldHideBarCode, audit.ShouldHidePassFail, audit.ShouldHideSalted));
                // Submit stays hidden until both mandatory questions are answered, as checked
                // further down.
                Assert.True(audit.HideSubmit);

                audit.SelectTarget.Execute(null);
                var targets = phone.Shown<TargetLookupViewModel>();
                PhoneSession.Wait(() => targets.AuditTargets, "the targets");
                Assert.Equal(new[] { "Alan Park (E1001)", "Beth Cole (E1002)", "Carl Diaz (E1003)" }, targets.AuditTargets.Select(t => t.Name));
                // Lower-case "beth" matches the capitalized entry, so the search ignores case;
                // clearing the text brings back all three targets.
                targets.SearchText = "beth";
                Assert.Equal(new[] { "Beth Cole (E1002)" }, targets.AuditTargets.Select(t => t.Name));
                targets.SearchText = "";
                Assert.Equal(3, targets.AuditTargets.Count);
                targets.SearchText = "beth";
                // Picking a target returns to the same AuditEventViewModel instance, not a new
                // one, with the picked target as its only auditee.
                targets.ItemSelectedCommand.Execute(targets.AuditTargets[0]);
                Assert.Same(audit, phone.Shown<AuditEventViewModel>());
                Assert.Equal("Beth Cole", audit.AuditEvent.Auditee.Single().Name);

                Answer(audit, "Does the count match the system?", "Yes");
                Answer(audit, "Is the location labeled?", "Yes");
                Assert.False(audit.HideSubmit);
                audit.OnSubmitAudit.Execute(null);
                // Submitting saves the audit and then closes the screen, which the app reports
                // with a Closed line.
                phone.WaitFor("Closed: AuditEventViewModel");
                Assert.Contains("Alert: Audit has created and Reference is AUD-000007", phone.Said);
                var stored = Stored(phone, 7);
                // With both mandatory answers Yes, the stored audit has status 2, result "P", the
                // picked target's id, and template 100.
                Assert.Equal((2, "P", "E1002", 100), (stored.StatusId, stored.AuditResult, stored.Auditee.Single().UserNameId, stored.TemplateId));
            }
        }

        // Each refusal starts a new audit.
        [Theory]
        [InlineData(false, "Alert: Please assign an Audit target to save the audit ")]
        [InlineData(true, "Alert: You have to answer all mandatory questions before you submit the audit")]
        public void SaveAndSubmitAreRefusedWithoutATargetOrAMandatoryAnswer(bool scanned, string alert)
        {
            // Save needs only a target, so without a scan the save is refused for that reason.
            // With a scan, the submit is refused because one of the two mandatory questions is
            // still unanswered. Each alert must match the app's wording exactly, trailing space
            // included.
            using (var phone = new PhoneSession())
            {
                var audit = phone.NewAudit("Inventory", "Cycle Count Daily");
                Answer(audit, "Does the count match the system?", "Yes");
                if (scanned)
                {
                    ScanTheFirstPicker(audit);
                    audit.OnSubmitAudit.Execute(null);
                }
                else
                    audit.OnSaveAudit.Execute(null);
                phone.WaitFor(alert);
                // Neither refusal stores anything: AuditId stays 0, the status stays In Progress,
                // and the audit screen remains current.
                Assert.Equal(("In Progress", 0), (audit.AuditStatus, audit.AuditEvent.AuditId));
                Assert.Same(audit, phone.Presenter.Current);
            }
        }

        [Fact]
        public void AfterARefusedSubmitAScanFillsTheTargetAndTheAuditSaves()
        {
            using (var phone = new PhoneSession())
            {
                var audit = phone.NewAudit("Inventory", "Cycle Count Daily");
                // The refused submit must leave the audit usable. A later scan still fills the
                // target and details, and save succeeds with the count question unanswered, since
                // save does not check mandatory answers.
                audit.OnSubmitAudit.Execute(null);
                phone.WaitFor("Alert: You have to answer all mandatory questions before you submit the audit");
                ScanTheFirstPicker(audit);
                Assert.Equal(new[] { "MAT-100", "MAT-200" }, audit.Details.Select(d => d.Material));
                // A No answer to a mandatory question makes the stored result "F".
                Answer(audit, "Is the location labeled?", "No");
                audit.OnSaveAudit.Execute(null);
                phone.WaitFor("Alert: Audit has created and Reference is AUD-000007");
                Assert.DoesNotContain("Error:", phone.Said);
                Assert.Equal("F", Stored(phone, 7).AuditResult);
            }
        }

        [Theory]
        [InlineData("Inventory", "Cycle Count Daily", "Browser: https://docs.example/cycle-count")]
        [InlineData("Safety", "Forklift Walkaround", null)]
        public void TheReferenceButtonOpensTheTemplatesDocument(string category, string template, string shown)
        {
            using (var phone = new PhoneSession())
            {
                var audit = phone.NewAudit(category, template);
                audit.SelectReferenceURL.Execute(null);
                // A null expectation stands for a template without a document; the button must
                // then open nothing.
                if (shown == null)
                    Assert.DoesNotContain("Browser:", phone.Said);
                else
                    Assert.Contains(shown, phone.Said);
            }
        }

        [Fact]
        public void AScanFillsTheDetailsOrAlerts()
        {
            using (var phone = new PhoneSession())
            {
                var audit = phone.NewAudit("Inventory", "Cycle Count Daily");
                audit.OnScan.Execute("LP1001");
                // Waits on the details rather than the target, since the assertions below read the
                // materials and their visibility flags.
                PhoneSession.Wait(() => audit.Details.Count, "the scanned details");
                Assert.Equal(new[] { "MAT-100", "MAT-200" }, audit.Details.Select(d => d.Material));
                Assert.All(audit.Details, d => Assert.True(d.IsLicensePlateVisible && d.IsMaterialVisible && d.IsActualQtyVisible && !d.IsOrderNumberVisible));
                Assert.Equal("Alan Park", audit.AuditEvent.Auditee.Single().Name);

                // The item is added to the seed after the session started, and the scan below
                // still finds it, so the stub reads the seed when each scan is served.
                phone.Server.Services.GetRequiredService<Seed>().Items.Add(new ItemRow { CustId = "ACME", Facility = "DAL1", LicensePlate = "LP3003", Material = "MAT-400", ExpectedQty = 2, ActualQty = 2, NameId = "E1002", UserName = "Beth Cole" });
                audit.OnScan.Execute("LP3003");
                PhoneSession.Wait(() => audit.Details.Any(d => d.Material == "MAT-400"), "the second scan's details");
                // A second scan replaces the earlier details instead of appending to them.
                // Expected and actual quantities are both 2, so neither the below nor the above
                // flag is set.
                Assert.Equal(new[] { "MAT-400" }, audit.AuditEvent.Details.Select(d => d.Material));
                Assert.False(audit.Details.Single().IsActualBelowExpected || audit.Details.Single().IsActualAboveExpected);

                audit.OnScan.Execute("LP9999");
                // An unknown plate only raises an alert; the wording, double space included, must
                // match exactly.
                phone.WaitFor("Alert: No records found from Synapse  for the input LP9999");
            }
        }

        [Fact]
        public void ATypeWithADefaultTargetKeepsOneUnknownTargetAndCannotScan()
        {
            using (var phone = new PhoneSession())
            {
                // This template's type supplies one default target named "UnKnown" and hides the
                // barcode, so a scan is refused with an alert.
                var audit = phone.NewAudit("Safety", "Forklift Walkaround");
                PhoneSession.Wait(() => audit.AuditEvent.Auditee, "the default target");
                Assert.Equal("UnKnown", audit.AuditEvent.Auditee[0].Name);
                Assert.True(audit.ShouldHideBarCode);
                audit.OnScan.Execute("LP1001");
                phone.WaitFor("Alert: Selected Audit type is not configured for synapse item scan.");

                // Taking and then deleting a picture must leave that single default target
                // untouched.
                audit.OnTakePicture.Execute(1);
                audit.TheImages[0].Selected = true;
                audit.DeleteCommand.Execute(null);
                PhoneSession.Wait(() => audit.ImageCount == "(0)", "the picture to be deleted");
                // Wait can only wait for something to appear, so a fixed pause gives any late
                // change to the auditees time to show before the count is checked.
                System.Threading.Thread.Sleep(300);
                Assert.Single(audit.AuditEvent.Auditee);
            }
        }

        // A wrong pass/fail answer, or an item with an expected carton type and no actual one.
        [Theory]
        [InlineData("LP1001", "No")]
        [InlineData("LP3003", "Yes")]
        public void AWrongPassFailAnswerOrAMissingCartonTypeFailsTheAudit(string plate, string labeled)
        {
            using (var phone = new PhoneSession())
            {
                var seed = phone.Server.Services.GetRequiredService<Seed>();
                // Gives audit type 10 an included ActualCartonType field. The LP3003 item added
                // below has an expected carton type and no actual one.
                seed.AuditTypes.Single(t => t.TypeId == 10).Fields.Add(new Field { TypeId = 10, Name = "ActualCartonType", DisplayName = "Actual Carton", IsIncluded = true });
                seed.Items.Add(new ItemRow { CustId = "ACME", Facility = "DAL1", LicensePlate = "LP3003", Material = "MAT-400", ExpectedCartonType = "BOX", NameId = "E1002", UserName = "Beth Cole" });
                var audit = phone.NewAudit("Inventory", "Cycle Count Daily");
                // In the first case, LP1001 with "labeled" answered No fails by its answer. In the
                // second, LP3003 with both answers Yes fails only through the missing carton type.
                audit.OnScan.Execute(plate);
                PhoneSession.Wait(() => audit.AuditEvent.Auditee, "the target from the scan");
                PhoneSession.Wait(() => audit.Details.Count, "the scanned details");
                Answer(audit, "Does the count match the system?", "Yes");
                Answer(audit, "Is the location labeled?", labeled);
                // IsFailed is set to false yet must read true, so its value follows the answers
                // and details rather than the assignment.
                audit.IsFailed = false;
                Assert.True(audit.IsFailed);
                audit.OnSaveAudit.Execute(null);
                phone.WaitFor("Alert: Audit has created and Reference is AUD-000007");
                Assert.Equal("F", Stored(phone, 7).AuditResult);
            }
        }

        [Fact]
        public void PicturesFromCameraAndGalleryAreDeletedOrSavedWithTheAudit()
        {
            using (var phone = new PhoneSession())
            {
                var audit = phone.NewAudit("Inventory", "Cycle Count Daily");
                ScanTheFirstPicker(audit);
                // Arguments 1 and 2 pick the two picture sources; the test expects the pictures
                // from them to hold different bytes.
                audit.OnTakePicture.Execute(1);
                audit.OnTakePicture.Execute(2);
                audit.OnTakePicture.Execute(1);
                Assert.Equal("(3)", audit.ImageCount);
                var camera = audit.TheImages[0].AuditImage;
                var gallery = audit.TheImages[1].AuditImage;
                Assert.NotEqual(camera, gallery);

                // Deletes the third picture, a second one from source 1, leaving one picture from
                // each source.
                audit.TheImages[2].Selected = true;
                audit.DeleteCommand.Execute(null);
                PhoneSession.Wait(() => audit.ImageCount == "(2)", "the picture to be deleted");

                audit.OnSaveAudit.Execute(null);
                phone.WaitFor("Alert: Audit has created and Reference is AUD-000007");
                var files = phone.Server.Services.GetRequiredService<Seed>().Files;
                // Pictures are linked after the alert appears, so the test waits until exactly two
                // files point at audit 7 with an upload id, then matches their bytes.
                PhoneSession.Wait(() => files.Count(f => f.KeyValue == 7 && f.UploadId > 0) == 2, "the pictures to be linked");
                Assert.Contains(files, f => f.KeyValue == 7 && f.StreamContent.SequenceEqual(camera));
                Assert.Contains(files, f => f.KeyValue == 7 && f.StreamContent.SequenceEqual(gallery));

                // Saving again updates audit 7 instead of creating another audit.
                audit.OnSaveAudit.Execute(null);
                phone.WaitFor("Alert: Audit AUD-000007 has been updated");
            }
        }

        [Fact]
        public void SearchTypedBeforeTheTargetsArriveKeepsTheLookupWorking()
        {
            using (var phone = new PhoneSession())
            {
                phone.Login();
                var targets = phone.Show<TargetLookupViewModel>();
                // The search text is set while AuditTargets is still null, hence the ?. below. All
                // three targets are expected to arrive anyway, so early text neither breaks the
                // lookup nor filters the loaded list.
                targets.SearchText = "beth";
                PhoneSession.Wait(() => targets.AuditTargets?.Count == 3, "the targets");
            }
        }

        [Fact]
        public void AnAcceptedItemMessageIsHandledLongAfterTheStart()
        {
            using (var phone = new PhoneSession())
            {
                var audit = phone.NewAudit("Inventory", "Cycle Count Daily");
                ScanTheFirstPicker(audit);
                var raised = 0;
                // Counts Details notifications only.
                audit.PropertyChanged += (sender, e) => raised += e.PropertyName == "Details" ? 1 : 0;
                // The MvvmCross messenger holds subscriptions weakly by default, so forcing a
                // collection first checks that the audit's subscription survives.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // Accepting the first item removes it from Details, and Details must be raised
                // exactly twice along the way.
                Mvx.Resolve<IMvxMessenger>().Publish(new ItemAcceptedMessage(this, audit.Details[0]));
                Assert.Equal(new[] { "MAT-200" }, audit.Details.Select(d => d.Material));
                Assert.Equal(2, raised);
            }
        }

        [Fact]
        public void ASavedNewAuditKeepsItsLoadedTypeForTheBindings()
        {
            using (var phone = new PhoneSession())
            {
                var audit = phone.NewAudit("Inventory", "Cycle Count Daily");
                ScanTheFirstPicker(audit);
                var read = new List<string>();
                audit.PropertyChanged += (sender, e) =>
                {
                    // Ignores notifications before the save; AuditId is nonzero only once the
                    // audit is stored.
                    if (e.PropertyName != "ShouldHideBarCode" || audit.AuditEvent.AuditId == 0)
                        return;
                    // An exception is recorded by its type name, so the assertion shows it instead
                    // of the handler losing it.
                    try { read.Add(audit.ShouldHideBarCode.ToString()); }
                    catch (Exception ex) { read.Add(ex.GetType().Name); }
                };
                audit.OnSaveAudit.Execute(null);
                phone.WaitFor("Alert: Audit has created and Reference is AUD-000007");
                // At least two notifications must come after the save, and each must read False.
                PhoneSession.Wait(() => read.Count >= 2, "the type to be read after the save");
                Assert.All(read, value => Assert.Equal("False", value));
            }
        }

        [Fact]
        public void AFailedPictureUploadKeepsThePicturesAndTheAuditOpen()
        {
            using (var phone = new PhoneSession())
            {
                var audit = phone.NewAudit("Inventory", "Cycle Count Daily");
                ScanTheFirstPicker(audit);
                Answer(audit, "Does the count match the system?", "Yes");
                Answer(audit, "Is the location labeled?", "Yes");
                audit.OnTakePicture.Execute(1);
                // With the stub stopped, the submit below cannot reach the server and fails.
                phone.Server.StopAsync().Wait();
                audit.OnSubmitAudit.Execute(null);
                phone.WaitFor("Alert: Saving this audit has failed");
                // After the failure, the picture stays in both lists, the busy flag is cleared,
                // and the audit stays in progress for another try.
                Assert.Equal((1, 1, false, "In Progress"), (audit.TheRawImageBytes.Count, audit.TheImages.Count, audit.IsBusy, audit.AuditStatus));
            }
        }

        [Fact]
        public void APictureTakenBeforeARefusedSaveIsSavedWithTheAudit()
        {
            using (var phone = new PhoneSession())
            {
                var audit = phone.NewAudit("Inventory", "Cycle Count Daily");
                // The picture is taken before a target exists. The refused save must not drop it,
                // so the later successful save still links it to audit 7.
                audit.OnTakePicture.Execute(1);
                audit.OnSaveAudit.Execute(null);
                phone.WaitFor("Alert: Please assign an Audit target to save the audit ");
                ScanTheFirstPicker(audit);
                audit.OnSaveAudit.Execute(null);
                phone.WaitFor("Alert: Audit has created and Reference is AUD-000007");
                var files = phone.Server.Services.GetRequiredService<Seed>().Files;
                PhoneSession.Wait(() => files.Any(f => f.KeyValue == 7 && f.UploadId > 0), "the picture to be linked");
            }
        }
    }
}
