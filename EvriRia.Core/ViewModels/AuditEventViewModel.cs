/*
 * Drives one audit or survey screen. It reads the navigation parameter as either an existing audit
 * event or a template entry from the dashboard, then loads questions, scanned item rows, images
 * and review data from the audit service. It exposes status-based flags and commands for the views
 * to bind to. Most service calls finish in ContinueWith callbacks that change the shared
 * _auditevent and raise property-change notifications, so many flags are only accurate after those
 * callbacks have run. Messenger subscriptions and the App.Pub change event remove item rows while
 * the screen is open. Saving goes through OnSave or OnSubmit, which may upload captured images
 * first; SaveAuditEvent then validates the event, posts it and handles the reply.
 */
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using Ralvavex.RenroZo.Audit.Model;
using AuditUser = Ralvavex.RenroZo.Audit.Model.AuditUser;
using EvriRia.Core.Models;
using System.Net.Http;
using EvriRia.Core.Messages;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Platform;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text.RegularExpressions;
using MvvmCross.Plugins.PictureChooser;
using MvvmCross.Plugins.WebBrowser;
using System.Reflection;
using Plugin.SimpleAudioPlayer;
using EvriRia.Core.Services;
using Chance.MvvmCross.Plugins.UserInteraction;
using Plugin.SimpleAudioPlayer.Abstractions;
using Plugin.MediaManager;
using Plugin.MediaManager.Abstractions.EventArguments;
using Plugin.MediaManager.Abstractions;
using System.Linq;
using NodaTime;
using Plugin.MediaManager.Abstractions.Enums;

namespace EvriRia.Core.ViewModels
{
    /// <summary>
    /// The navigation argument reaches RealInit, where its Param holds JSON that is read both as an
    /// AuditEvent and as a Dashboard entry.
    /// </summary>
    public class AuditEventViewModel : BaseViewModel<AuditEventParam>
    {
        private Dashboard _dashboarditem;
        /// <summary>
        /// This is the working model that the whole class reads and changes. Most getters use it
        /// without a null check, so RealInit must set it (through LoadAuditEvent or
        /// InitNewAuditEvent) before views read those properties.
        /// </summary>
        public AuditEvent _auditevent;
        /// <summary>
        /// Set only in the template callback of InitNewAuditEvent, where it supplies the reference
        /// URL for a new event.
        /// </summary>
        public AuditEventTemplate _audittemp;
        private List<Models.AuditUser> _audittargets;
        private IMvxMessenger _messenger;
        private MvxCommand _onsubmit;
        private MvxCommand _Delete;
        /// <summary>
        /// Holds the stored-file records returned for a loaded audit; Buildimageurl turns each
        /// record into a download request.
        /// </summary>
        private List<UploadFileDetails> _auditimagedata;
        /// <summary>
        /// Holds the images removed by OnDelete. Server-side deletion of those with a positive
        /// ImageId happens only later, inside a successful SaveAuditEvent callback.
        /// </summary>
        private List<Image> _tobedeleted;

        /// <summary>
        /// These three flags are set in the GetAuditType callback from the IsIncluded value of the
        /// type fields named ActualQty, ActualWeight and ActualCartonType, compared
        /// case-insensitively. CheckIfAuditFailed uses them to decide which detail comparisons can
        /// fail the audit.
        /// </summary>
        private bool isActialQtyIncluded;
        private bool isActialWeightIncluded;
        private bool isActialCTIncluded;
        /// <summary>
        /// Holds the auditee taken from the last scan lookup. Default-target handling adds it back
        /// in preference to the placeholder when the auditee list is empty.
        /// </summary>
        private AuditUser AuditUserAdded;
        /// <summary>
        /// Static, so every instance of this view model shares one player, which playbeep creates
        /// on first use.
        /// </summary>
        private static ISimpleAudioPlayer _player;
        private ObservableCollection<Detail> _details = new ObservableCollection<Detail>();
        /// <summary>
        /// OnSave and OnCapture set this to true. While it is true, OnMessage and GetAuditType do
        /// not add a default auditee. GetAuditType sets it back to false inside its default-target
        /// branch.
        /// </summary>
        public bool issavecliked;
        /// <summary>
        /// OnSubmit refuses to submit an item-scan audit while this is false; within this class it
        /// is only ever initialised to true.
        /// </summary>
        public bool ischeckbioxched = true;
        private bool _hidesubmit;
        private bool _auditlocked;
        private bool _enabled;
        private bool _completed;
        private bool _hidecomplete;
        private string _scanresult;
        private MvxCommand _selecttarget;
        private MvxCommand _selectReferenceURL;
        private MvxCommand<string> _onscan;
        private MvxCommand<int> _ontakepicture;
        private MvxCommand _deletecommand;
        private MvxCommand _refreshquestioncommand;
        /// <summary>
        /// Holds only images captured or picked on this device. These are the bytes SaveWithImages
        /// uploads, and the list is cleared after a save that included uploads.
        /// </summary>
        private List<byte[]> _theRawImageBytes;
        private List<Image> _theimages = new List<Image>();
        private byte[] _signaturrBytes;
        private List<string> _auditimages;
        private AuditComment _employeecomment = new AuditComment();
        private AuditComment _supervisorcomment = new AuditComment();
        private MvxCommand _onsave;
        private MvxCommand<Detail> _itemAcceptedCommand;
        private MvxCommand _submitreview;
        /// <summary>
        /// The data-URI prefix, assigned when a stored review loads. OnSubmitReview prepends it to
        /// the new signature; if it was never assigned, C# string concatenation treats null as
        /// empty, so the result is bare base64.
        /// </summary>
        private string imagePrefix;

        /// <summary>
        /// True only for the InProgress status. Enabled is looser: it also accepts any status value
        /// that is numerically below InProgress.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return _auditevent.StatusId == (int)AuditEventStatus.InProgress;
            }
        }

        /// <summary>
        /// MvvmCross messenger subscriptions are held weakly by default, so these tokens are kept
        /// in properties to keep the handlers subscribed for the life of the view model.
        /// </summary>
        private MvxSubscriptionToken Token { get; set; }
        private MvxSubscriptionToken ItemToken { get; set; }
        /// <summary>
        /// Receives AuditEventMessage on the main thread. Two message types get specific handling,
        /// but the default-target refill, the AuditEvent notification and the audit-type refresh
        /// run for every message.
        /// </summary>
        private void OnMessage(AuditEventMessage obj)
        {
            if (obj.MessageType == MessageType.VerifyAuditResult)
            {
                // Assigning false does not force a pass. The setter ignores the value unless the
                // status is InProgress, and it still writes "F" when CheckIfAuditFailed finds a
                // failing answer or item row.
                IsFailed = false;
                RaisePropertyChanged(() => HideSubmit);
            }

            if (obj.MessageType == MessageType.TargetSelected)
            {
                // Replaces any existing auditees with the single user picked in
                // TargetLookupViewModel. MessageData must be a Models.AuditUser, or the cast
                // throws InvalidCastException.
                _auditevent.Auditee = new List<AuditUser>()
                {
                    (Models.AuditUser) obj.MessageData
                };
            }

            // For default-target audit types the user has not saved yet, an empty auditee list is
            // refilled with the last scanned auditee or with a placeholder named "UnKnown".
            // SaveAuditEvent strips the placeholder by name before posting. A null Auditee list is
            // left untouched here, whereas GetAuditType creates one. _auditevent.Type must be
            // non-null to reach this check.
            if (!issavecliked && _auditevent.Type.DefaultTarget)
            {
                var Audituser = new AuditUser();
                Audituser.Name = "UnKnown";
                Audituser.UserNameId = "-999999";
                if (_auditevent.Auditee != null && _auditevent.Auditee.Count == 0)
                    if (AuditUserAdded == null)
                    {
                        _auditevent.Auditee.Add(Audituser);
                    }
                    else
                    {
                        _auditevent.Auditee.Add(AuditUserAdded);
                    }

            }

            RaisePropertyChanged(() => AuditEvent);
            // Fetches the audit type again. Its callback reapplies the field flags, the scan label
            // and the default-target logic.
            GetAuditType();

            RaisePropertyChanged<bool>(() => this.ShouldHideBarCode);
        }


        /// <summary>
        /// The setter also publishes the instance to App.GlobalauditEv, so code reading that static
        /// sees the same object this view model changes.
        /// </summary>
        public AuditEvent AuditEvent
        {
            get
            {
                return _auditevent;
            }
            set
            {
                _auditevent = value;
                RaisePropertyChanged(() => AuditEvent);
                App.GlobalauditEv = AuditEvent;
            }
        }

        public List<Models.AuditUser> AuditTargets
        {
            get
            {
                return _audittargets;
            }
            set
            {
                _audittargets = value;
                RaisePropertyChanged(() => AuditTargets);
            }
        }

        /// <summary>
        /// Holds the item rows shown on screen. The setter replaces the collection. For item-scan
        /// audit types it also rebuilds _auditevent.Details from the new rows and recomputes each
        /// row's above/below flags.
        /// </summary>
        public ObservableCollection<Detail> Details
        {
            get
            {
                return _details;
            }
            set
            {
                _details = value;
                if (_auditevent.Details == null)
                {
                    _auditevent.Details = new List<Detail>();
                }

                if (_auditevent.Type.ItemScanEnable)
                {
                    _auditevent.Details.Clear();
                    foreach (var d in _details) {

                        // Worked example: with ExpectedQty 5, ActualQty 7 sets above to true and
                        // below to false, ActualQty 3 sets below to true, and ActualQty 5 leaves
                        // both false.
                        if (d.ActualQty > d.ExpectedQty)
                        {
                            d.IsActualAboveExpected = true;
                            d.IsActualBelowExpected = false;
                        }
                        else
                        {
                            d.IsActualBelowExpected = d.ActualQty < d.ExpectedQty;
                            d.IsActualAboveExpected = false;
                        }

                        _auditevent.Details.Add(d);

                    }
   
                   
                }

                // The setter is reached from ContinueWith callbacks such as AddtoCollection, which
                // run on worker threads, so the change notification is marshalled to the UI
                // thread.
                Mvx.Resolve<IMvxMainThreadDispatcher>()
                    .RequestMainThreadAction(
                        () => RaisePropertyChanged(() => Details)
                        );
            }
        }
      
        /// <summary>
        /// Maps the status id to a display label. Any value not listed, such as 0 on a new unsaved
        /// event, shows as "In Progress".
        /// </summary>
        public string AuditStatus
        {
            get
            {
                switch (AuditEvent.StatusId)
                {
                    case (int)AuditEventStatus.InProgress:
                        return "In Progress";
                    case (int)AuditEventStatus.Submitted:
                        return "Submitted";
                    case (int)AuditEventStatus.InReview:
                        return "In Review";
                    case (int)AuditEventStatus.Completed:
                        return "Completed";
                    default:
                        return "In Progress";
                }
            }
        }

        /// <summary>
        /// The review section appears only when the user has review rights and the audit has moved
        /// past InProgress.
        /// </summary>
        public bool HideReview
        {
            get { return !Usercontext.CanPerformReview() || !(_auditevent.StatusId > (int)AuditEventStatus.InProgress); }
        }
        /// <summary>
        /// Submit stays hidden once the audit has moved past InProgress, or while any mandatory
        /// question has no response. Text questions get an empty response in InitNewAuditEvent, so
        /// they count as answered. Questionnaire must be non-null.
        /// </summary>
        public bool HideSubmit
        {
            get
            {
                if (_auditevent.StatusId > (int)AuditEventStatus.InProgress)
                {
                    return true;
                }

                // Example: with three mandatory questions and one still unanswered, the count is
                // 1, so the button is hidden.
                return _auditevent.Questionnaire.FindAll(x => x.IsMandatory && x.SelectedResponse == null).Count != 0;
            }
            set
            {
                _hidesubmit = value;
            }
        }

        public bool AuditLocked
        {
            get
            {
                return _auditevent.StatusId > (int)AuditEventStatus.InProgress;
            }
            set { _auditlocked = value; }
        }

        public bool Enabled
        {
            get
            {
                return _auditevent.StatusId <= (int)AuditEventStatus.InProgress;
            }
            set { _enabled = value; }
        }

        /// <summary>
        /// The getter reads the stored result code. The setter does nothing unless the status is
        /// InProgress, and an automatic failure found by CheckIfAuditFailed overrides whatever
        /// value the user chose.
        /// </summary>
        public bool IsFailed
        {
            get
            {
                if (_auditevent == null)
                    return false;
                return _auditevent.AuditResult == "F";
            }
            set
            {
                if (_auditevent.StatusId != (int)AuditEventStatus.InProgress)
                    return;
                if (CheckIfAuditFailed())
                {
                    _auditevent.AuditResult = "F";
                    RaisePropertyChanged(() => IsFailed);
                }
                else
                {
                    // Example: toggling to true stores "F"; toggling to false with no failing
                    // answers or rows stores "P".
                    _auditevent.AuditResult = value ? "F" : "P";
                    RaisePropertyChanged(() => IsFailed);
                }
            }
        }

        public bool Completed
        {
            get
            {
                return _auditevent.StatusId == (int)AuditEventStatus.Completed;
            }
            set { _completed = value; }
        }

        /// <summary>
        /// The complete button is visible only while the status is exactly Submitted.
        /// </summary>
        public bool HideComplete
        {
            get
            {
                return !(_auditevent.StatusId == (int)AuditEventStatus.Submitted);
            }
            set { _hidecomplete = value; }
        }

        /// <summary>
        /// The setter copies the template id and name into _auditevent, along with a type object
        /// holding only TypeId. GetAuditType later replaces that object with the full type.
        /// _auditevent must already exist, which InitNewAuditEvent ensures by creating it before
        /// assigning this property.
        /// </summary>
        public Dashboard SelectedTemplate
        {
            get
            {
                return _dashboarditem;
            }
            set
            {
                _dashboarditem = value;
                _auditevent.TemplateId = _dashboarditem.TemplateId;
                _auditevent.TemplateName = _dashboarditem.TemplateName;
                _auditevent.Type = new AuditType() { TypeId = _dashboarditem.AuditTypeId };
                RaisePropertyChanged(() => SelectedTemplate);
            }
        }

        /// <summary>
        /// Example: three images give "(3)". Every path that adds or removes images raises this
        /// property again.
        /// </summary>
        public string ImageCount => "(" + TheImages.Count + ")";

        public string ScanLabelText { get; set; }


        /// <summary>
        /// Parses the JSON parameter twice. If AuditId is positive, the existing audit is loaded;
        /// otherwise, if the Dashboard TemplateId is positive, a new audit is started; if neither
        /// holds, no event is set up. InitMessenger runs first so that messages arriving during
        /// loading are handled, and LoadTargets runs in every case that gets past the null check.
        /// </summary>
        protected override void RealInit(AuditEventParam param)
        {
            if (param == null)
                return;
            ScanLabelText = "SCAN A BARCODE";
            IsBusy = true;
            InitMessenger();
            var input = param.Param.ToString();
            var deserialized = Mvx.Resolve<IMvxJsonConverter>().DeserializeObject<AuditEvent>(input);
            if (deserialized.AuditId > 0)
            {
                LoadAuditEvent(deserialized);
            }
            else
            {
                var result = Mvx.Resolve<IMvxJsonConverter>().DeserializeObject<Dashboard>(input);
                if (result.TemplateId > 0)
                {
                    InitNewAuditEvent(result);
                }
            }
            LoadTargets();

        }

        /// <summary>
        /// Fetches the people who can be audited and stores the name-sorted list in session data
        /// under Config.Custfacilityemployees, where ReadAuditTarget looks them up. As an async
        /// void method, its failures surface only through the inner ReportError; anything else is
        /// swallowed by the outer catch.
        /// </summary>
        private async void LoadTargets()
        {
            try
            {
                Filter theFilter = new Filter()
                {
                    Auditee = "",
                    CustId = Usercontext.CurrentCustomer.CustId,
                    Facility = Usercontext.CurrentFacility.Value,
                    Environment = Usercontext.CurrentCustomer.EnvironmentName
                };
                try
                {
                    // In survey mode, the list is built from the user's survey tasks for this
                    // template, and the early return skips the ordinary target request.
                    if (Config.CategoryTypenName.Equals("Survey"))
                    {
                        // The global copy is refreshed before the task lookup, so other code
                        // reading App.GlobalauditEv sees this event.
                        App.GlobalauditEv = _auditevent;
                        UserTask theTask = new UserTask()
                        {
                            UserId = Usercontext.LoginStatus.User.UserName,
                            CustId = Usercontext.CurrentCustomer.CustId,
                            Facility = Usercontext.CurrentFacility.Value,
                            AuditTemplateId = _auditevent.TemplateId
                        };
                        await
                            Auditservice.GetTaskForUser(theTask)
                                .ContinueWith(response =>
                                {
                                    if (response?.Result == null)
                                    {
                                        return;
                                    }

                                    var theFilterResult = new List<Models.AuditUser>();
                                    foreach (SurveyTask resul in response.Result)
                                    {
                                        Models.AuditUser theUser = new Models.AuditUser();
                                        theUser.Name = resul.UserName;
                                        theUser.UserNameId = resul.UserId;
                                        theFilterResult.Add(theUser);

                                    }
                                    // Sorting by Name puts the lookup list in alphabetical order;
                                    // the non-survey branch sorts the same way.
                                    var finalAudit = theFilterResult.OrderBy(X => X.Name).ToList();
                                    Usercontext.SetSessionData(Config.Custfacilityemployees, finalAudit);
                                });
                        return;
                    }
                    await
                        Auditservice.GetAuditTragets(theFilter)
                            .ContinueWith(response =>
                            {
                                if (response?.Result == null)
                                {
                                    return;
                                }
                                var to = response.Result.OrderBy(x => x.Name).ToList();
                                Usercontext.SetSessionData(Config.Custfacilityemployees, to);

                            });
                }
                catch (Exception ex)
                {
                    ReportError(ex);
                }
            }
            catch (Exception)
            {
            }
        }

        //When Item is Accepted Update the actual value in DetailCollection
        public void UpdateAcnt(string aMetrialID)
        {
            // Adds one to ActualQty on the first row whose Material matches and refreshes that
            // row's above-expected flag. Example: expected 2 and actual 2 become actual 3, and the
            // flag turns true. The collection is then rebuilt through the setter, which recomputes
            // the flags and syncs _auditevent.Details.
            if (Details != null && Details.Count > 0)
            {
                var existingItem = Details.Where(x => x.Material == aMetrialID).FirstOrDefault();
                if (existingItem != null)
                {
                    if (existingItem != null)
                    {
                        existingItem.ActualQty += 1;
                        existingItem.IsActualAboveExpected = existingItem.ActualQty > existingItem.ExpectedQty;
                    }
                }
                // The copy must be taken before Clear, because Clear empties the current
                // collection. Assigning a new collection built from the copy runs the Details
                // setter and its notification.
                var templist = Details.ToList();
                Details.Clear();
                Details = new ObservableCollection<Detail>(templist);
            }
        }

        // Update the Item accunt Based on the Scanner Input 
        public string ChnageAcnt(string aMetrialID)
        {
            // Returns null after a successful count, or when there are no rows. It returns
            // "updateQu" when the row is already at or above its expected quantity, and "NewItem"
            // when no row matches.
            string uniqStatus = null;
            // Removes every non-alphanumeric character before matching; for example, "AB-12 3"
            // becomes "AB123".
            aMetrialID = Regex.Replace(aMetrialID, "[^0-9a-zA-Z]+", "");
            if (Details != null && Details.Count > 0)
            {
                var existingItem = Details.Where(x => x.Material == aMetrialID).FirstOrDefault();
                if (existingItem != null)
                {
                    // Counting stops at the expected quantity. Example: with expected 4 and actual
                    // 4, nothing is added and the method reports "updateQu".
                    if (existingItem != null && existingItem.ActualQty < existingItem.ExpectedQty)
                    {
                        existingItem.ActualQty += 1;
                    }
                    else if (existingItem != null && existingItem.ActualQty >= existingItem.ExpectedQty)
                    {
                        uniqStatus = "updateQu";
                    }
                }
                else
                {
                    uniqStatus = "NewItem";
                }

                var templist = Details.ToList();
                Details.Clear();
                Details = new ObservableCollection<Detail>(templist);
            }
            return uniqStatus;
        }

        /// <summary>
        /// Wires up three sources of updates: the App.Pub change event, item-accepted messages and
        /// audit-event messages. Only the audit-event subscription is delivered on the main thread.
        /// </summary>
        private void InitMessenger()
        {
            _messenger = Mvx.Resolve<IMvxMessenger>();
            App.Pub.OnChange += P_OnChange;
            // Runs the item-accepted command, then removes the first row whose Material matches
            // the accepted item. This handler is not guaranteed to run on the UI thread, so the
            // notification is dispatched to it.
            ItemToken = _messenger.Subscribe<ItemAcceptedMessage>((message) =>
            {
                ItemAcceptedCommand.Execute(message.Item);
                if (Details != null && Details.Count > 0)
                {
                    var existingItem =
                        Details.Where(X => X.Material == message.Item.Material).FirstOrDefault();
                    if (existingItem != null)
                    {
                        Details.Remove(existingItem);
                    }
                    Mvx.Resolve<IMvxMainThreadDispatcher>()
                        .RequestMainThreadAction(
                           () => RaisePropertyChanged(() => Details)
                            );
                }
            });

            Token = _messenger.SubscribeOnMainThread<AuditEventMessage>(OnMessage);
        }

        /// <summary>
        /// Does the same row removal as the item-accepted handler, for a Detail raised through
        /// App.Pub. Only the first row with a matching Material is removed.
        /// </summary>
        private void P_OnChange(object sender, Detail e)
        {

            if (Details != null && Details.Count > 0)
            {
                var existingItem =
                    Details.Where(X => X.Material == e.Material).FirstOrDefault();
                if (existingItem != null)
                {
                    Details.Remove(existingItem);
                }
                Mvx.Resolve<IMvxMainThreadDispatcher>()
                    .RequestMainThreadAction(
                       () => RaisePropertyChanged(() => Details)
                        );
            }
        }

        /// <summary>
        /// Sorts the questions by DisplaySequence, numbers them from 1, and prefixes mandatory
        /// descriptions with "* ". Example: sequences 30, 10 and 20 end up ordered 10, 20, 30 and
        /// numbered 1, 2, 3. Rows are added to the existing collection, so the Details setter logic
        /// does not run here.
        /// </summary>
        private void LoadAuditEvent(AuditEvent deserialized)
        {
            _auditevent = deserialized;
            Details.Clear();
            var list = deserialized.Questionnaire.OrderBy(x => x.DisplaySequence).ToList();
            deserialized.Questionnaire = list;
            var i = 1;
            foreach (var q in deserialized.Questionnaire)
            {
                q.SequanceNumber = i++;
                if (q.IsMandatory)
                {
                    q.Description = "* " + q.Description;
                }
            }
            RaisePropertyChanged(() => HideSubmit);
            RaisePropertyChanged(() => Enabled);
            foreach (var t in deserialized.Details)
            {
                Details.Add(t);
            }

            // Passing true skips the default-target placeholder logic, so a loaded audit keeps its
            // stored auditees.
            GetAuditType(true);

            RaisePropertyChanged<bool>(() => this.ShouldHideBarCode);

            // The image fetch and the review fetch run in parallel. Both callbacks clear IsBusy,
            // so whichever finishes first ends the busy state.
            Auditservice.GetAuditImageDetails(_auditevent.AuditId)
                .ContinueWith((response) =>
                  {
                      IsBusy = false;
                      if (response?.Result == null)
                      {
                          return;
                      }
                      _auditimagedata = response.Result;
                      Buildimageurl(_auditimagedata);
                  });


            Auditservice.GetAuditReview(_auditevent.AuditId)
                .ContinueWith((response) =>
                {
                    IsBusy = false;
                    if (response == null)
                    {
                        return;
                    }
                    _auditevent.Reviews = response.Result;
                    if (_auditevent.Reviews == null)
                    {
                        return;
                    }
                    // The signature is stored as a data URI; for example,
                    // "data:image/png;base64,XYZ" loses its prefix and only "XYZ" is decoded.
                    imagePrefix = @"data:image/png;base64,";
                    SignatureBytes = Convert.FromBase64String(_auditevent.Reviews.AuditeeSignature.Replace(imagePrefix, string.Empty));
                    if (_auditevent.Reviews.Comments.Count <= 0)
                    {
                        return;
                    }
                    // Comments are read by position, with index 0 as the employee and index 1 as
                    // the supervisor, which is the order OnSubmitReview writes them in.
                    EmployeeComment = _auditevent.Reviews.Comments[0];
                    SupervisorComment = _auditevent.Reviews.Comments[1];
                });
        }
        /// <summary>
        /// Creates an empty event, assigns the template, and starts the template fetch. The
        /// badge-user block below runs synchronously, so its auditee is set before the template
        /// callback fills in the questions.
        /// </summary>
        protected void InitNewAuditEvent(Dashboard deserialized)
        {
            _auditevent = new AuditEvent();
            SelectedTemplate = deserialized;

            Auditservice.GetAuditTemplate(SelectedTemplate.TemplateId)
                .ContinueWith((response) =>
                {
                    IsBusy = false;
                    if (response?.Result == null)
                    {
                        return;
                    }
                    var list = response.Result.Questionnaire.OrderBy(x => x.DisplaySequence).ToList();
                    var i = 1;
                    foreach (var q in list)
                    {
                        q.SequanceNumber = i++;
                        // Text questions get an empty response object, so HideSubmit and
                        // ValidateAudit treat them as answered.
                        if (q.InputTypeId == (int)InputType.Text)
                        {
                            q.SelectedResponse = new ResponseOption();
                        }
                        if (q.IsMandatory)
                        {
                            q.Description = "* " + q.Description;
                        }
                    }
                    _audittemp = response.Result;
                    _auditevent.Questionnaire = list;
                    _auditevent.TemplateName = SelectedTemplate.TemplateName.ToUpper();
                    // "NA" marks a missing reference URL; OpenReferenceURL skips opening the
                    // browser for this value.
                    _auditevent.ReferenceUrl = (_audittemp.ReferenceUrl) == null ? "NA" : _audittemp.ReferenceUrl;
                    _auditevent.Salted = false;
                    _auditevent.AuditResult = "P";
                    // All timestamps on the event use US Central wall-clock time from
                    // GetCurrentCentralTime.
                    _auditevent.AuditDate = GetCurrentCentralTime();
                    _auditevent.StartTime = GetCurrentCentralTime();
                    _auditevent.StatusId = (int)AuditEventStatus.InProgress;
                    _auditevent.SurveyTaskId = SelectedTemplate.SurveyTaskId;
                    RaisePropertyChanged(() => Questionnaire);
                    RaisePropertyChanged(() => AuditEvent);
                    RaisePropertyChanged(() => HideSubmit);
                    GetAuditType();

                    RaisePropertyChanged<bool>(() => this.ShouldHideBarCode);
                });



            // GetCategories sets the badge user from the survey task list, leaving the last task's
            // user in it. When the badge user is present, the new audit starts with that person as
            // its only auditee.
            if (!string.IsNullOrEmpty(Config.BadgeUser))
            {
                var theUser = new Models.AuditUser
                {
                    Name = Config.BadgeUser,
                    UserNameId = Config.BadgeUserId
                };
                _auditevent.Auditee = new List<AuditUser>() { theUser };
                _auditevent.StatusId = (int)AuditEventStatus.InProgress;
                RaisePropertyChanged(() => AuditEvent);
            }
        }

        /// <summary>
        /// Converts the current UTC instant to America/Chicago using the tz database, so daylight
        /// saving is applied, and returns the local wall-clock time with DateTimeKind Unspecified.
        /// Example: 15:00 UTC in July becomes 10:00.
        /// </summary>
        private static DateTime GetCurrentCentralTime()
        {
            var theTime = DateTime.UtcNow;
            var zone = DateTimeZoneProviders.Tzdb["America/Chicago"];
            var zonedDt = Instant.FromDateTimeUtc(theTime).InZone(zone);

            return zonedDt.ToDateTimeUnspecified();
        }

        /// <summary>
        /// Fetches the full audit type for the event's TypeId and the current facility. The
        /// callback first applies default-target handling, then replaces the type and derives the
        /// scan label and the three actual-field flags. Exceptions thrown before the request starts
        /// are swallowed by the catch; exceptions inside the callback stay on the returned task.
        /// </summary>
        private void GetAuditType(bool isfromloadA = false)
        {
            try
            {
                _auditevent.Facility = Usercontext.CurrentFacility.Value;
                Auditservice.GetAuditType(_auditevent.Type.TypeId, _auditevent.Facility)
                    .ContinueWith((response =>
                    {
                        if (response == null)
                        {
                            return;
                        }

                        // isfromloadA is true only for events loaded from the server, so stored
                        // auditees are never padded with a placeholder.
                        if (!isfromloadA && response.Result.DefaultTarget)
                        {

                            if (!issavecliked)
                            {
                                if (_auditevent.Auditee == null)
                                {
                                    _auditevent.Auditee = new List<AuditUser>();
                                }

                                var Audituser = new AuditUser();
                                Audituser.Name = "UnKnown";
                                Audituser.UserNameId = "-999999";
                                if (_auditevent.Auditee.Count == 0)
                                {
                                    if (AuditUserAdded == null)
                                    {
                                        _auditevent.Auditee.Add(Audituser);
                                    }
                                    else
                                    {
                                        _auditevent.Auditee.Add(AuditUserAdded);
                                    }
                                    // Assigning through the property, rather than the field, also
                                    // refreshes App.GlobalauditEv.
                                    AuditEvent = _auditevent;
                                }
                            }

                            // The reset happens only in this branch, so after a save on a
                            // default-target type the next type refresh can add a default auditee
                            // again.
                            issavecliked = false;
                            RaisePropertyChanged(() => AuditEvent);
                        }


                        _auditevent.Type = response.Result;
                        if (_auditevent.Type == null || _auditevent.Type.Fields == null)
                            return;
                        foreach (var f in _auditevent.Type.Fields)
                        {
                            // When several fields qualify, the last one in the list sets the
                            // label. Example: a DisplayName of "Pallet Id" gives "SCAN PALLET ID".
                            if (f.IsScannable || f.IsProcInParam)
                            {
                                ScanLabelText = "SCAN " + f.DisplayName.ToUpper();
                            }

                            // Names are compared in upper case here, so "ActualQty" matches.
                            // AddtoCollection, by contrast, compares exact-case names.
                            if(f.Name.ToUpper() == "ACTUALQTY")
                            {
                                isActialQtyIncluded = f.IsIncluded;
                            }
                            if (f.Name.ToUpper() == "ACTUALWEIGHT")
                            {
                                isActialWeightIncluded = f.IsIncluded;
                            }
                            if (f.Name.ToUpper() == "ACTUALCARTONTYPE")
                            {
                                isActialCTIncluded = f.IsIncluded;
                            }
                        }

                        RaisePropertyChanged<bool>(() => this.ShouldHideBarCode);
                        RaisePropertyChanged<bool>(() => this.ShouldHidePassFail);
                        RaisePropertyChanged<bool>(() => this.ShouldHideSalted);
                        RaisePropertyChanged(() => ScanLabelText);
                    }));
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Builds one download URL per stored file, carrying the user id, user name, session token
        /// and the file's name, type and path. It then starts all the downloads at once, so images
        /// can arrive in a different order from the records.
        /// </summary>
        private void Buildimageurl(List<UploadFileDetails> auditimagedata)
        {

            foreach (var detail in auditimagedata)
            {
                var url = Config.ImageDownloadUrl + string.Format("UID={0}&UName={1}&TK={2}&FileName={3}&FileType={4}&FileLocation={5}", Usercontext.LoginStatus.User.UserId, Usercontext.LoginStatus.User.UserName, Usercontext.LoginStatus.Token, detail.FileName, detail.FileType, detail.FilePath);
                Auditservice.DownloadImage(url)
                .ContinueWith((response) =>
                {
                    var theImage = new Image();
                    theImage.AuditImage = response.Result;
                    theImage.ImageId = detail.UploadId;
                    // The lock is needed because several download continuations can add to the
                    // shared list at the same time on pool threads.
                    lock (TheImages)
                    {
                        TheImages.Add(theImage);
                    }
                    SendMessage(MessageType.RefreshImages);
                    RaisePropertyChanged(() => ImageCount);
                });
            }
        }
        /// <summary>
        /// Lets the view re-check the submit button after answers change, since HideSubmit is
        /// computed and has no change source of its own.
        /// </summary>
        public void InvokeHideSubmit()
        {
            RaisePropertyChanged(() => HideSubmit);
        }
        public string ScanResult
        {
            get { return _scanresult; }
            set
            {
                _scanresult = value;
                RaisePropertyChanged(() => ScanResult);
            }
        }

        public ICommand SelectTarget
        {
            get
            {
                _selecttarget = _selecttarget ?? new MvxCommand(ShowTargetLookup);
                return _selecttarget;
            }
        }

        /// <summary>
        /// Blocks manual target selection for default-target audit types once an auditee list
        /// exists. Otherwise, the lookup screen opens and reports its choice back through a
        /// TargetSelected message handled in OnMessage.
        /// </summary>
        private void ShowTargetLookup()
        {
            if (_auditevent.Auditee != null && _auditevent.Type.DefaultTarget)
            {
                return;
            }

            ShowViewModel<TargetLookupViewModel>();
        }

        public ICommand SelectReferenceURL
        {
            get
            {
                _selectReferenceURL = _selectReferenceURL ?? new MvxCommand(OpenReferenceURL);
                return _selectReferenceURL;
            }
        }
        /// <summary>
        /// Opens the reference page in the platform browser unless InitNewAuditEvent stored the
        /// "NA" marker.
        /// </summary>
        private void OpenReferenceURL()
        {         
            if (_auditevent.ReferenceUrl != "NA")
                Mvx.Resolve<IMvxWebBrowserTask>().ShowWebPage(_auditevent.ReferenceUrl);
        }
        /// <summary>
        /// Returns false when pass/fail is disabled for the type. Otherwise, it returns true for
        /// any pass/fail question answered with a non-pass option, or for the first item row that
        /// differs on an included actual field whose expected value is set. Example: ExpectedQty 10
        /// with ActualQty 9 fails when actual quantity is included, while ExpectedWeight 0 is never
        /// checked. Any exception yields false.
        /// </summary>
        private bool CheckIfAuditFailed()
        {
            try
            {
                if (_auditevent != null && !_auditevent.Type.PassFailEnable)
                {
                    return false;
                }

                if (_auditevent.Questionnaire.FindAll(x => x.SelectedResponse != null && !x.SelectedResponse.IsPassAnswer && x.IsPassFailQuestion).Count > 0)
                {
                    return true;
                }

                if (_auditevent.Details != null && _auditevent.Details.Count > 0)
                {
                    foreach (var d in _auditevent.Details)
                    {

                        if (isActialQtyIncluded && d.ExpectedQty > 0 && !d.ActualQty.Equals(d.ExpectedQty))
                        {
                            return true;
                        }
                        if (isActialWeightIncluded && d.ExpectedWeight > 0 && !d.ActualWeight.Equals(d.ExpectedWeight))
                        {
                            return true;
                        }
                        // Carton types are compared case-insensitively, and a missing actual value
                        // counts as a mismatch. Example: expected "BOX" against a null actual
                        // fails.
                        if (isActialCTIncluded && !string.IsNullOrEmpty(d.ExpectedCartonType) && !string.Equals(d.ActualCartonType?.ToUpper(), d.ExpectedCartonType.ToUpper()))
                        {
                            return true;
                        }
                    }

                    return false;
                  
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public ICommand OnScan
        {
            get
            {
                _onscan = _onscan ?? new MvxCommand<string>(OnScanFinish);
                return _onscan;
            }
        }

        /// <summary>
        /// Looks up a manifest resource in the assembly that contains App, under the name
        /// "EvriRia.Core.ViewModels." followed by filename. For example, "Audio.beep.wav" becomes
        /// "EvriRia.Core.ViewModels.Audio.beep.wav". A missing resource yields null.
        /// </summary>
        private Stream GetStreamFromFile(string filename)
        {
            try
            {
                var assembly = typeof(App).GetTypeInfo().Assembly;
                var stream = assembly.GetManifestResourceStream($"EvriRia.Core.ViewModels.{filename}");
                return stream;
            }
            catch (Exception)
            {
                return null;

            }
        }

        /// <summary>
        /// Plays the local beep file through the media manager and subscribes a handler that stops
        /// playback when the media finishes. On error, it stops playback and shows the exception
        /// message.
        /// </summary>
        private async System.Threading.Tasks.Task PlaySound()
        {
            try
            {
                await CrossMediaManager.Current.Play("beep.wav", Plugin.MediaManager.Abstractions.Enums.MediaFileType.Audio, Plugin.MediaManager.Abstractions.Enums.ResourceAvailability.Local);
                CrossMediaManager.Current.MediaFinished += async (sender, e) => {
                       await CrossMediaManager.Current.Stop();
                };
            }
            catch (Exception ex)
            {
                await CrossMediaManager.Current.Stop();
                AuditBaseViewModel.Alert(this, "Sound issue " + ex.Message);
            }


        }

        /// <summary>
        /// Reuses the shared player, loads the embedded beep resource and plays it. Any error is
        /// ignored, so a sound problem never interrupts the scan that follows.
        /// </summary>
        public void playbeep()
        {
            try
            {
                _player = _player ?? CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();
                using (Stream beep = GetStreamFromFile("Audio.beep.wav"))
                {
                    _player.Load(beep);
                }
                _player.Play();
            }

            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Needs a loaded type with at least one scannable field; otherwise it alerts or returns
        /// silently. It beeps, writes the scanned value into the type, and sends the type plus
        /// customer, facility and environment to the item lookup. The reply sets the auditee and
        /// fills the item rows, or shows an alert when nothing is found.
        /// </summary>
        private void OnScanFinish(string scandata)
        {
            try
            {
                if (_auditevent?.Type != null)
                {
                    if (_auditevent.Type.Fields.Find(x => x.IsScannable) == null)
                    {
                        AuditBaseViewModel.Alert(this, "Selected Audit type is not configured for synapse item scan.");
                        return;
                    }
                }
                else
                {
                    return;
                }

                playbeep();

                var requestparam = new ProcRequestParamExt();
                // The command parameter can be null when the command runs without an argument; in
                // that case the text bound to ScanResult is used.
                scandata = scandata ?? ScanResult;
                if (_auditevent?.Type != null)
                {
                    if (_auditevent.Type.Fields.Find(x => x.IsScannable) == null)
                    {
                        AuditBaseViewModel.Alert(this, "Selected Audit type is not configured for synapse item scan.");
                    }
                    // Only the first scannable field receives the scanned value; the whole type,
                    // with that value set, is sent as the request.
                    foreach (var field in _auditevent.Type.Fields)
                    {
                        if (field.IsScannable)
                        {
                            field.Value = scandata;
                            break;
                        }
                    }
                    requestparam.auditType = _auditevent.Type;
                }

                requestparam.custId = Usercontext.CurrentCustomer.CustId;
                requestparam.facility = Usercontext.CurrentFacility.Value;
                requestparam.Environement = Usercontext.CurrentCustomer.EnvironmentName;
                IsBusy = true;
                Auditservice.GetSynapseData(requestparam)
                .ContinueWith((response) =>
                   {
                       if (response?.Result != null && response.Result.Count > 0)
                       {
                           // The first result row's user becomes the only auditee and is also kept
                           // in AuditUserAdded, so default-target refills reuse this person.
                           if (response.Result[0].NameId != null)
                           {                               
                               _auditevent.Auditee = new List<AuditUser>();
                               AuditUserAdded = new AuditUser();
                               AuditUserAdded.Name = response.Result[0].UserName;
                               AuditUserAdded.UserNameId = response.Result[0].NameId;
                               _auditevent.Auditee.Add(AuditUserAdded);
                               AuditEvent = _auditevent;
                               RaisePropertyChanged(() => AuditEvent);                             
                           }
                           AddtoCollection(response);
                           IsBusy = false;
                           return;
                       }
                       IsBusy = false;
                       AuditBaseViewModel.Alert(this, "No records found from Synapse  for the input " + scandata);

                   });
                GC.Collect();
                IsBusy = false;
            }
            catch (Exception ex)
            {
                ReportError(ex);
                IsBusy = false;
            }
        }

        /// <summary>
        /// Copies the result rows into a new collection in their original order: walking backwards
        /// and inserting at 0 turns [a, b, c] into c, then b c, then a b c. The assignment to
        /// Details runs its setter, and each row's column visibility then follows the IsIncluded
        /// value of the type field with the same name.
        /// </summary>
        private void AddtoCollection(System.Threading.Tasks.Task<List<Detail>> response)
        {
            var theList = new ObservableCollection<Detail>();

            for (int i = response.Result.Count(); i > 0; i--)
            {
                theList.Insert(0, response.Result[i - 1]);
            }

            Details = theList;

            // Field names here are matched with exact case, such as "LicensePlate". A field that
            // matches no name leaves the row flags unchanged.
            if (_auditevent != null && _auditevent.Type.Fields != null)
            {
                foreach (Field f in _auditevent.Type.Fields)
                {
                    if (f.Name == "LicensePlate")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsLicensePlateVisible = f.IsIncluded;
                        }
                    }
                    if (f.Name == "Material")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsMaterialVisible = f.IsIncluded;
                        }

                    }
                    if (f.Name == "Wave")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsWaveNumberVisible = f.IsIncluded;
                        }
                    }

                    if (f.Name == "MaterialDesc")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsMaterialDescVisible = f.IsIncluded;
                        }
                    }

                    if (f.Name == "OrderNumber")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsOrderNumberVisible = f.IsIncluded;
                        }
                    }
                    if (f.Name == "Location")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsLocationVisible = f.IsIncluded;
                        }
                    }
                    if (f.Name == "ExpectedQty")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsExpectedQtyVisible = f.IsIncluded;
                        }
                    }
                    if (f.Name == "ExpectedCartonType")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsExpectedCartonTypeVisible = f.IsIncluded;
                        }
                    }
                    if (f.Name == "ActualCartonType")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsActualCartonTypeVisible = f.IsIncluded;
                        }
                    }
                    if (f.Name == "ExpectedWeight")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsExpectedWeightVisible = f.IsIncluded;
                        }
                    }                 
                    if(f.Name == "ActualWeight")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsActualWeightVisible = f.IsIncluded;
                        }
                    }
                    if (f.Name == "SSCC")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsSSCCVisible = f.IsIncluded;
                        }
                    }
                    if (f.Name == "LotNumber")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsLotNumberVisible = f.IsIncluded;
                        }
                    }
                    if (f.Name == "HAWB")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsHAWBVisible = f.IsIncluded;
                        }
                    }
                    if (f.Name == "UOM")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsUOMVisible = f.IsIncluded;
                        }
                    }
                    if (f.Name == "ActualQty")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsActualQtyVisible = f.IsIncluded;
                        }
                    }
                    if (f.Name == "KitNumber")
                    {
                        foreach (Detail d in Details)
                        {
                            d.IsKitNumberVisible = f.IsIncluded;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Finds the first employee in the session list whose UserNameId contains the first row's
        /// NameId, ignoring case; for example, "ab12" matches "XAB12". If nobody matches, the
        /// auditee list holds a single null entry, which ValidateAudit rejects at save time.
        /// </summary>
        private void ReadAuditTarget(ObservableCollection<Detail> dtl)
        {
            if (dtl.Count <= 0)
            {
                return;
            }
            // The cast assumes LoadTargets has already stored a List<Models.AuditUser> under this
            // session key.
            var res =
                                ((List<Models.AuditUser>)Usercontext.GetSessionData(Config.Custfacilityemployees))
                                    .Where(x => x.UserNameId.ToUpper().Contains(dtl[0].NameId.ToUpper()))
                                    .FirstOrDefault();
            _auditevent.Auditee = new List<AuditUser>() { res };
            RaisePropertyChanged(()=>AuditEvent);
            GetAuditType();

            RaisePropertyChanged<bool>(() => this.ShouldHideBarCode);
        }

        /// <summary>
        /// Exposes the event's question list directly, so answers edited in the view change
        /// _auditevent.Questionnaire itself.
        /// </summary>
        public List<Question> Questionnaire
        {
            get
            {
                return _auditevent.Questionnaire;
            }
        }

        /// <summary>
        /// The parameter chooses the source: 1 opens the camera, and any other value opens the
        /// photo library.
        /// </summary>
        public ICommand OnTakePicture
        {
            get
            {
                _ontakepicture = _ontakepicture ?? new MvxCommand<int>(OnCapture);
                return _ontakepicture;
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                _deletecommand = _deletecommand ?? new MvxCommand(async () =>
                {
                    // Does nothing, without prompting, when no image is selected.
                    if (TheImages == null || TheImages.Count == 0 || TheImages.FindAll(x => x.Selected).Count == 0)
                    {
                        return;
                    }

                    if (await Mvx.Resolve<IUserInteraction>().ConfirmAsync("Do you want to delete the selected image(s)?", "", "OK", "Cancel"))
                    {
                        OnDelete();
                    }
                });
                return _deletecommand;
            }
        }

        /// <summary>
        /// Removes the selected images from the display list, along with their raw bytes, so they
        /// are not uploaded. The selection is kept in _tobedeleted so that server copies are
        /// deleted after the next successful save.
        /// </summary>
        private void OnDelete()
        {
            _tobedeleted = TheImages.FindAll(x => x.Selected);
            // Raw bytes are matched by content, and only the first equal array is removed for each
            // image. For images downloaded from the server, no raw copy exists, so Find returns
            // null and nothing is removed.
            _tobedeleted.ForEach(x => TheRawImageBytes?.Remove(TheRawImageBytes.Find(raw => raw.SequenceEqual(x.AuditImage))));
            TheImages.RemoveAll(x => x.Selected);
            SendMessage(MessageType.RefreshImages);
            RaisePropertyChanged(() => ImageCount);
        }

        public ICommand RefreshQuestioonaireCommand
        {
            get
            {
                _refreshquestioncommand = _refreshquestioncommand ?? new MvxCommand(RefreshQuestionnaire);
                return _refreshquestioncommand;
            }
        }

        public void RefreshQuestionnaire()
        {
            Mvx.Resolve<IMvxMainThreadDispatcher>()
                .RequestMainThreadAction(
                    () => RaisePropertyChanged(() => Questionnaire)
                    );
        }

        /// <summary>
        /// Sets issavecliked so that no default auditee is added while the picker is open. Pictures
        /// are requested at a maximum dimension of 320 pixels and 40 percent quality.
        /// </summary>
        private void OnCapture(int mode)
        {
            try
            {
                issavecliked = true;
                if (mode == 1)
                {
                    Mvx.Resolve<IMvxPictureChooserTask>().TakePicture(320, 40, CaptureImageStream, () => { });
                    return;
                }

                Mvx.Resolve<IMvxPictureChooserTask>().ChoosePictureFromLibrary(320, 40, CaptureImageStream, () => { });

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Copies the picked stream into memory and stores the bytes twice: once in the raw list
        /// for upload and once as a display Image. Each ToArray call returns a separate array,
        /// which is why OnDelete matches the two by content.
        /// </summary>
        private void CaptureImageStream(Stream obj)
        {
            MemoryStream ms = new MemoryStream();
            obj.CopyTo(ms);
            // The raw list starts out null and is created by the first capture.
            if (TheRawImageBytes == null)
            {
                TheRawImageBytes = new List<byte[]> { ms.ToArray() };
            }
            else
            {
                TheRawImageBytes.Add(ms.ToArray());
            }

            TheImages.Add(new Image() { AuditImage = ms.ToArray() });
            SendMessage(MessageType.RefreshImages);
            RaisePropertyChanged(() => ImageCount);
            GC.Collect();
        }

        public List<byte[]> TheRawImageBytes
        {
            get { return _theRawImageBytes; }
            set
            {
                _theRawImageBytes = value;
                RaisePropertyChanged(() => TheRawImageBytes);
            }
        }

        public List<Image> TheImages
        {
            get { return _theimages; }
            set
            {
                _theimages = value;
                RaisePropertyChanged(() => TheImages);
            }
        }

        public byte[] SignatureBytes
        {
            get { return _signaturrBytes; }
            set
            {
                _signaturrBytes = value;
                RaisePropertyChanged(() => SignatureBytes);
            }
        }

        public List<string> AuditImages
        {
            get { return _auditimages; }
            set
            {
                _auditimages = value;
                RaisePropertyChanged(() => AuditImages);
            }
        }

        public AuditComment EmployeeComment
        {
            get { return _employeecomment; }
            set
            {
                _employeecomment = value;
                RaisePropertyChanged(() => EmployeeComment);
            }
        }

        public AuditComment SupervisorComment
        {
            get { return _supervisorcomment; }
            set
            {
                _supervisorcomment = value;
                RaisePropertyChanged(() => SupervisorComment);
            }
        }

        public ICommand OnSaveAudit
        {
            get
            {
                _onsave = _onsave ?? new MvxCommand(OnSave);
                return _onsave;
            }
        }

        public ICommand ItemAcceptedCommand
        {
            get
            {
                _itemAcceptedCommand = _itemAcceptedCommand ?? new MvxCommand<Detail>((item) =>
                {
                });
                return _itemAcceptedCommand;
            }
        }

        /// <summary>
        /// Does the same as OnSubmitAudit. In survey mode, confirming marks the survey Completed
        /// and saves it as a non-draft; for audits, confirming runs OnSubmit with its scan and
        /// status checks.
        /// </summary>
        public ICommand ListDeletCommand
        {
            get
            {
                _Delete = _Delete ?? new MvxCommand(async () =>
                {
                    // The survey path skips OnSubmit's checks, but saving in non-draft mode still
                    // enforces the mandatory questions through ValidateAudit, which resets the
                    // status to InProgress when it fails.
                    if (EvriRia.Core.Services.Config.CategoryTypenName == "Survey")
                    {
                        if (await Mvx.Resolve<IUserInteraction>().ConfirmAsync("Do you want to complete this Survey ?", "", "OK", "Cancel"))
                        {

                            _auditevent.StatusId = (int)AuditEventStatus.Completed;
                            SaveAuditEvent(null, false);
                        }

                    }

                    else
                    {
                        if (await Mvx.Resolve<IUserInteraction>().ConfirmAsync("Do you want to submit this audit? Once submitted you cannot make the changes. Please confirm", "", "OK", "Cancel"))
                        {


                            OnSubmit();
                        }
                    }
                });
                return _Delete;
            }
        }
        public ICommand OnSubmitAudit
        {   //For Submit audit
            get
            {
                _onsubmit = _onsubmit ?? new MvxCommand(async () =>
                {
                    if (EvriRia.Core.Services.Config.CategoryTypenName == "Survey")
                    {
                        if (await Mvx.Resolve<IUserInteraction>().ConfirmAsync("Do you want to complete this Survey ?", "", "OK", "Cancel"))
                        {

                            _auditevent.StatusId = (int)AuditEventStatus.Completed;
                            SaveAuditEvent(null, false);
                        }

                    }

                    else
                    {
                        if (await Mvx.Resolve<IUserInteraction>().ConfirmAsync("Do you want to submit this audit? Once submitted you cannot make the changes. Please confirm", "", "OK", "Cancel"))
                        {


                            OnSubmit();
                        }
                    }
                });
                return _onsubmit;
            }
        }

        /// <summary>
        /// For audits, this command finishes a submitted audit with the review comments and
        /// signature through OnSubmitReview; for surveys it behaves like the submit commands.
        /// </summary>
        public ICommand SubmitReview
        {
            get
            {
                _submitreview = _submitreview ?? new MvxCommand(async () =>
                {
                    if (EvriRia.Core.Services.Config.CategoryTypenName == "Survey")
                    {
                        if (await Mvx.Resolve<IUserInteraction>().ConfirmAsync("Do you want to complete this Survey ?", "", "OK", "Cancel"))
                        {

                            _auditevent.StatusId = (int)AuditEventStatus.Completed;
                            SaveAuditEvent(null, false);
                        }

                    }

                    else
                    {
                        if (await Mvx.Resolve<IUserInteraction>().ConfirmAsync("Do you want to complete this audit with review?", "", "OK", "Cancel"))
                        {

                            OnSubmitReview();
                        }
                    }
                });
                return _submitreview;
            }
        }

        /// <summary>
        /// A public entry point that lets a view complete a survey after confirmation. Any
        /// exception from the dialog or from the save is ignored.
        /// </summary>
        public async void OnSubmitSureyReview()
        {
            try
            {
                if (await Mvx.Resolve<IUserInteraction>().ConfirmAsync("Do you want to complete this Survey ?", "", "OK", "Cancel"))
                {

                    _auditevent.StatusId = (int)AuditEventStatus.Completed;
                    SaveAuditEvent(null, false);

                }
            }

            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Acts only on audits at Submitted status or later, and only when ValidateReview passes.
        /// It builds the review with comments in the order employee then supervisor, encodes the
        /// signature as a data URI and posts the review. Only after a successful post does it mark
        /// the audit Completed and save it. It requires at least one auditee.
        /// </summary>
        private async void OnSubmitReview()
        {
            if (AuditEvent.StatusId >= (int)AuditEventStatus.Submitted)
            {
                if (ValidateReview())
                {
                    var reviewd = new AuditReview();
                    EmployeeComment.ReviewType = (int)ReviewType.Auditee;
                    SupervisorComment.ReviewType = (int)ReviewType.Supervisor;
                    reviewd.Comments = new List<AuditComment>() { EmployeeComment, SupervisorComment };
                    reviewd.AuditId = _auditevent.AuditId;
                    reviewd.AuditStatus = (int)AuditEventStatus.Completed;           
                    reviewd.SupervisorSignName = Usercontext.LoginStatus.User.FirstName + " " +
                                                 Usercontext.LoginStatus.User.LastName;
                    reviewd.AuditeeSignName = _auditevent.Auditee[0].Name;
                    reviewd.AuditeeSignature = imagePrefix + Convert.ToBase64String(SignatureBytes);
                    reviewd.SupervisorSignatureDate = GetCurrentCentralTime();
                    reviewd.AuditeeSignatureDate = GetCurrentCentralTime();
                    _auditevent.Reviews = reviewd;
                    await Auditservice.UpdateAuditReviewComment(reviewd)
                        .ContinueWith((response) =>
                        {
                            // IsFaulted is checked first because reading Result on a faulted task
                            // rethrows the exception.
                            if (response.IsFaulted || response.Result == null)
                            {
                                AuditBaseViewModel.Alert(this, "Saving this audit has failed");
                                return;
                            }
                            _auditevent.StatusId = (int)AuditEventStatus.Completed;
                            SaveAuditEvent(null, false);
                            AuditBaseViewModel.Alert(this, "Audit completed with review");
                        });
                }
                else
                {
                    AuditBaseViewModel.Alert(this, "Review cannot be submitted without comments and signature");
                }
            }
        }

        /// <summary>
        /// Passes only when both comment texts are non-empty and the signature has at least one
        /// byte. Example: a blank supervisor comment fails even with a signature.
        /// </summary>
        private bool ValidateReview()
        {
            return !string.IsNullOrEmpty(EmployeeComment.ReviewComment) && !string.IsNullOrEmpty(SupervisorComment.ReviewComment) && SignatureBytes != null && SignatureBytes.Length != 0;
        }
        /// <summary>
        /// The barcode area is hidden when the type has not loaded yet or has no scannable field.
        /// Once Type is set, Fields is expected to be non-null.
        /// </summary>
        public bool ShouldHideBarCode
        {
            get
            {
                if (_auditevent?.Type != null)
                    return _auditevent.Type.Fields.All(f => !f.IsScannable);
                return true;
            }
        }
        public bool ShouldHidePassFail
        {
            get { return _auditevent?.Type == null || !_auditevent.Type.PassFailEnable; }
        }
        public bool ShouldHideSalted
        {
            get { return _auditevent?.Type == null || !_auditevent.Type.SaltedEnable; }
        }
        /// <summary>
        /// Saves as a draft. It refuses once the audit has moved past InProgress, turns status 0
        /// into InProgress, and uploads captured images first when there are any.
        /// </summary>
        private void OnSave()
        {
            // Find if user click save.
            issavecliked = true;
            if (_auditevent.StatusId > (int)AuditEventStatus.InProgress)
            {
                AuditBaseViewModel.Alert(this, "You cannot make changes to a submitted status audit. Audit is already in submitted status");
                return;
            }
            _auditevent.StatusId = _auditevent.StatusId == 0 ? (int)AuditEventStatus.InProgress : _auditevent.StatusId;
            if (TheRawImageBytes?.Count > 0)
            {
                SaveWithImages(true);
            }
            else
            {
                SaveAuditEvent(null);
            }
        }

        /// <summary>
        /// Blocks submission while item scanning is unfinished or when the audit was already
        /// submitted. It sets Submitted before saving so that the save callback closes the screen;
        /// a failed validation or upload puts the status back to InProgress.
        /// </summary>
        private void OnSubmit()
        {
            if (_auditevent != null && _auditevent.Type.ItemScanEnable && !ischeckbioxched)
            {
                AuditBaseViewModel.Alert(this, " Please Complete Scanning Before Submitting");
                return;
            }

            if (_auditevent.StatusId > (int)AuditEventStatus.InProgress)
            {
                AuditBaseViewModel.Alert(this, "You cannot make changes to a submitted status audit. Audit is already in submitted status");
                return;
            }
            _auditevent.StatusId = (int)AuditEventStatus.Submitted;
            if (TheRawImageBytes?.Count > 0)
            {
                SaveWithImages(false);
                return;
            }

            SaveAuditEvent(null, false);
        }

        /// <summary>
        /// Uploads the captured bytes first. The returned file records are linked to the audit
        /// inside SaveAuditEvent. A faulted or empty upload result reverts the status to InProgress
        /// and cancels the save.
        /// </summary>
        private void SaveWithImages(bool savedraft)
        {
            IsBusy = true;
            try
            {
                Auditservice.UploadAuditImages(TheRawImageBytes)
                .ContinueWith((response) =>
                   {
                       var result = response.IsFaulted ? null : response.Result;
                       if (result != null && result.Count > 0)
                       {
                           SaveAuditEvent(result, savedraft);
                       }
                       else
                       {
                           IsBusy = false;
                           _auditevent.StatusId = (int)AuditEventStatus.InProgress;
                           AuditBaseViewModel.Alert(this, "Saving this audit has failed");
                       }

                   });
            }
            catch (Exception ex)
            {
                ReportError(ex);
            }
        }

        /// <summary>
        /// Saves the event in a fixed order: apply the automatic failure, fill in creator or
        /// modifier fields, copy the rows, set the current user as auditor, validate, strip the
        /// placeholder auditee, and then post. Draft mode skips only the mandatory-question check.
        /// The callback handles new ids, deferred image deletions, upload linking, and closing the
        /// screen.
        /// </summary>
        private void SaveAuditEvent(List<UploadFileDetails> uploaddata = null, bool draftmode = true)
        {
            IsBusy = true;
            // The full loaded type is kept because a new event is posted with a type object
            // holding only TypeId. It is restored both after a failed validation and in the save
            // callback.
            var loadedType = _auditevent.Type;
            if (CheckIfAuditFailed())
            {
                _auditevent.AuditResult = "F";
                RaisePropertyChanged(() => IsFailed);
            }
            if (_auditevent.AuditId == 0)
            {
                _auditevent.TemplateId = SelectedTemplate.TemplateId;
                _auditevent.Type = new AuditType() { TypeId = SelectedTemplate.AuditTypeId };
                _auditevent.CustId = Usercontext.CurrentCustomer.CustId;
                _auditevent.Facility = Usercontext.CurrentFacility.Value;
                _auditevent.CreatedBy = Usercontext.LoginStatus.User.UserName;
            }
            else
            {
                _auditevent.ModifiedBy = Usercontext.LoginStatus.User.UserName;
            }
            if (!draftmode)
            {
                _auditevent.Questionnaire = Questionnaire;
            }

            _auditevent.LastSaveTime = GetCurrentCentralTime();
            // Rebuilds the event's row list from the visible collection, so rows removed on screen
            // are also gone from what is saved.
            _auditevent.Details = new List<Detail>();
            foreach (Detail dtl in Details)
            {
                _auditevent.Details.Add(dtl);
            }
            _auditevent.Auditor = new AuditUser()
            {
                AuditUserId = Usercontext.LoginStatus.User.UserId,
                UserNameId = Usercontext.LoginStatus.User.UserName,
                Name =
                    Usercontext.LoginStatus.User.LastName + "," +
                    Usercontext.LoginStatus.User.FirstName
            };

            if (!ValidateAudit(draftmode))
            {
                _auditevent.Type = loadedType;
                return;
            }
            _auditevent.EndTime = GetCurrentCentralTime();
            if (_auditevent.Auditee != null)
            {
                // Removes the default-target placeholder by name before posting; for example, a
                // list holding only "UnKnown" is sent empty.
                _auditevent.Auditee.RemoveAll(r => r.Name.Equals("UnKnown"));
            }
            if (_auditevent.Type != null)
            {
                _auditevent.Type.CategoryType = Config.CategoryTypenName;
            }

            try
            {


                Auditservice.SaveAudit(_auditevent)
                .ContinueWith((response) =>
                   {
                       IsBusy = false;
                       _auditevent.Type = loadedType;
                       if (response?.Result != null)
                       {
                           if (EvriRia.Core.Services.Config.CategoryTypenName == "Survey")
                           {
                               GetCategories();
                           }
                           string notificationMessage;
                           // A new event takes its id and reference from the reply, so later saves
                           // take the update path and set ModifiedBy. Without a returned value,
                           // the status reverts to InProgress.
                           if (_auditevent.AuditId == 0)
                           {
                               if (response.Result.ReturnValue != null)
                               {
                                   _auditevent.AuditId = response.Result.ReturnValue.AuditId;
                                   _auditevent.AuditReference = response.Result.ReturnValue.AuditReference;
                                   RaisePropertyChanged(() => AuditEvent);
                                   EvriRia.Core.Services.Config.IsNotificationBackIssue = "SeleSave";
                                   notificationMessage = "Audit has created and Reference is " + _auditevent.AuditReference;
                               }
                               else
                               {
                                   _auditevent.StatusId = (int)AuditEventStatus.InProgress;
                                   notificationMessage = "Please Save the Audit before Submitting";
                               }


                           }
                           else
                           {
                               EvriRia.Core.Services.Config.IsNotificationBackIssue = "SeleSave";
                               notificationMessage = "Audit " + _auditevent.AuditReference + " has been updated";
                           }
                           if (!string.IsNullOrEmpty(notificationMessage))
                           {
                               AuditBaseViewModel.Alert(this, notificationMessage);
                           }
                           SendMessage(MessageType.AuditSaved, notificationMessage);
                           // Only images still flagged as selected that have a server id above 0
                           // are deleted; images that exist only on the device are skipped.
                           if (_tobedeleted != null && _tobedeleted.Count > 0)
                           {
                               foreach (var img in _tobedeleted)
                               {
                                   if (!img.Selected || img.ImageId <= 0)
                                   {
                                       continue;
                                   }

                                   Auditservice.DeleteImageDetails(img.ImageId);
                               }
                           }

                           // Links the uploaded file records to the audit id, which is known by
                           // this point, and marks them as image/jpeg. The raw list is then
                           // cleared so the next save does not upload the same bytes again.
                           if (uploaddata != null)
                           {
                               foreach (var upload in uploaddata)
                               {
                                   upload.KeyValue = _auditevent.AuditId;
                                   upload.FileType = "image/jpeg";
                               }
                               Auditservice.UpdateImageUploadDetails(uploaddata);
                               TheRawImageBytes.Clear();
                           }

                           // Submitted and Completed audits close the screen after saving; drafts
                           // stay open.
                           if (_auditevent.StatusId >= (int)AuditEventStatus.Submitted)
                           {
                               Close(this);
                           }
                       }
                       else
                       {
                           AuditBaseViewModel.Alert(this, "Saving this audit has failed");
                           SendMessage(MessageType.AuditSaved, "Saving this audit has been failed");
                       }
                   });
            }
            catch (Exception ex)
            {
                IsBusy = false;
                ReportError(ex);
            }
        }

        /// <summary>
        /// Runs after a survey save. It fetches all of the user's survey tasks, with no template
        /// filter, turns them into Filter rows, updates the static badge list and count, raises
        /// OnCountChnaged, and opens the search results with those rows. A faulted or empty reply
        /// sets the count to 0.
        /// </summary>
        private async void GetCategories()
        {
            UserTask theTask = new UserTask()
            {
                UserId = Usercontext.LoginStatus.User.UserName,
                CustId = Usercontext.CurrentCustomer.CustId,
                Facility = Usercontext.CurrentFacility.Value
            };
            await
                Auditservice.GetTaskForUser(theTask)
                    .ContinueWith(response =>
                    {
                        if (response.IsFaulted || response.Result == null)
                        {
                            AuditBaseViewModel.BadgeCount = 0;
                            return;
                        }

                        var theFilterResult = new List<Filter>();
                        foreach (SurveyTask resul in response.Result)
                        {
                            var theFilter = new Filter();
                            theFilter.Auditee = resul.UserName;
                            theFilter.AuditTypeDescription = resul.SurveyRuleName;
                            theFilter.AuditReference = resul.TemplateName;
                            theFilter.TemplateId = resul.AuditTemplateId;
                            theFilter.TemplateName = resul.TemplateName;
                            // Config.BadgeUser is overwritten on each pass, so it ends up holding
                            // the last task's user, which InitNewAuditEvent reads later.
                            Config.BadgeUser = resul.UserName;
                            Config.BadgeUserId = resul.UserId;
                            // Status carries the task's UserId and AuditId carries AuditTypeId, so
                            // code reading BadgeFilter must read those fields this way.
                            theFilter.Status = resul.UserId;
                            theFilter.AuditDate = default(DateTime);
                            theFilter.AuditId = resul.AuditTypeId;
                            theFilter.CanAccess = resul.CanAccess;
                            theFilter.SurveyTaskId = resul.SurveyTaskId;

                            theFilterResult.Add(theFilter);
                        }
                        AuditBaseViewModel.BadgeFilter = theFilterResult;
                        AuditBaseViewModel.BadgeCount = response.Result.Count;
                        if (AuditBaseViewModel.OnCountChnaged != null)
                            AuditBaseViewModel.OnCountChnaged(this, true);
                        var param = new AuditEventParam()
                        {
                            Param = AuditBaseViewModel.BadgeFilter
                        };
                        this.ShowViewModel<AuditSearchResultViewModel>(param);
                    });
        }

        /// <summary>
        /// Runs every check in turn, and each failing check overwrites the previous message, so
        /// only the last one is shown. Example: with no template and no auditee, the auditee
        /// message appears. On failure it clears IsBusy, resets the status to InProgress and alerts
        /// the user.
        /// </summary>
        private bool ValidateAudit(bool draftmode)
        {
            var error = string.Empty;
            if (_auditevent.TemplateId == 0)
            {
                error = "Template cannot be empty";
            }
            if (_auditevent.Type == null)
            {
                error = "Audit type cannot be empty";
            }
            if (_auditevent.Auditee == null || _auditevent.Auditee.Count == 0 || _auditevent.Auditee[0] == null)
            {
                error = "Please assign an Audit target to save the audit ";
            }

            if (!draftmode)
            {
                if (_auditevent.Questionnaire.Any(q => q.SelectedResponse == null && q.IsMandatory))
                {
                    error = "You have to answer all mandatory questions before you submit the audit";
                }
            }
            if (string.IsNullOrEmpty(error))
            {
                return true;
            }
            IsBusy = false;
            _auditevent.StatusId = (int)AuditEventStatus.InProgress;
            AuditBaseViewModel.Alert(this, error);
            return false;
        }
    }
}
