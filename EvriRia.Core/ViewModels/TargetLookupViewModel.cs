/*
 * Lets the user pick an audit target from a list of people. Start shows the list cached in session
 * data or, if there is none, LoadTargets fetches either survey task users or audit targets, adds
 * the user id in brackets to each name and caches the list. SearchText filters the cached list,
 * and choosing an entry sends a TargetSelected message and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvriRia.Core.Messages;
using EvriRia.Core.Models;
using EvriRia.Core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using Ralvavex.RenroZo.Audit.Model;
using AuditUser = EvriRia.Core.Models.AuditUser;

namespace EvriRia.Core.ViewModels
{
	public class TargetLookupViewModel : BaseViewModel
	{
		protected object Target;

		public void Init(object target)
		{
			Target = target;
		}

		private List<AuditUser> _audittargets;
		public List<AuditUser> AuditTargets
		{
			get { return _audittargets; }
			set
			{
				_audittargets = value;
				RaisePropertyChanged(() => AuditTargets);
			}
		}

		private string _searchtext = string.Empty;
		public string SearchText
		{
			get { return _searchtext; }
			set
			{
				_searchtext = value;
				// Filtering always starts from the session cache, so clearing the text restores
				// the whole cached list.
				var targets = (List<AuditUser>)Usercontext.GetSessionData(Config.Custfacilityemployees) ?? new List<AuditUser>();
				if (!string.IsNullOrEmpty(_searchtext))
				{
					// The match is a case-insensitive substring test that also covers the
					// bracketed id, so typing "al2" finds "Ann Lee (al2)"; null or empty names are
					// skipped.
					_audittargets = new List<AuditUser>(targets.Where(x => !string.IsNullOrEmpty(x.Name) && x.Name.ToUpper().Contains(_searchtext.ToUpper())));
				}
				else
				{
					_audittargets = targets;
				}
				RaisePropertyChanged(() => SearchText);
				RaisePropertyChanged(() => AuditTargets);
			}
		}

		public override void Start()
		{
			var contactlist = (List<AuditUser>)Usercontext.GetSessionData(Config.Custfacilityemployees);
			if (contactlist != null && contactlist.Count() > 0)
			{
				foreach (var user in contactlist)
				{
					// Names holding "(" are left alone, so running Start again over the same
					// cached objects does not add the id twice.
					if (user.Name != null && user.UserNameId != null && !user.Name.Contains("("))
					{
						user.Name = user.Name + " (" + user.UserNameId + ")";
					}
				}
				AuditTargets = contactlist;
			}
			else
			{
				LoadTargets();
			}
		}

		void LoadTargets()
		{
			var criteria = new Filter
			{
				Auditee = "",
				CustId = Usercontext.CurrentCustomer.CustId,
				Facility = Usercontext.CurrentFacility.Value,
                Environment = Usercontext.CurrentCustomer.EnvironmentName
            };
			try
			{

				// For a survey, the list holds users with tasks for the global event's template
				// instead of the facility's audit targets.
				if (App.GlobalauditEv != null && App.GlobalauditEv.Type.CategoryType == "Survey")
				{
					var t = new UserTask()
					{
						UserId = Usercontext.LoginStatus.User.UserName,
						CustId = Usercontext.CurrentCustomer.CustId,
						Facility = Usercontext.CurrentFacility.Value,
						AuditTemplateId = App.GlobalauditEv.TemplateId
					};
					Auditservice.GetTaskForUser(t).ContinueWith(response =>
					{
						if (response?.Result == null) return;
						// Task users are sorted by name and mapped to AuditUser, keeping their id
						// as UserNameId.
						var tasklist = response.Result.OrderBy(X => X.UserName).Select(x => new AuditUser { Name = x.UserName, UserNameId = x.UserId }).ToList();
						if (tasklist != null)
						{
							foreach (var item in tasklist)
							{
								if (item.UserNameId != null)
								{
									item.Name = item.Name + " (" + item.UserNameId + ")";
								}
							}
						}
						AuditTargets = tasklist;
						Usercontext.SetSessionData(Config.Custfacilityemployees, tasklist);
					});
				}
				else
				{
					Auditservice.GetAuditTragets(criteria).ContinueWith(response =>
				   {
					   if (response?.Result == null) return;
					   AuditTargets = response.Result.OrderBy(x => x.Name).ToList();
					   foreach (var user in AuditTargets)
					   {
						   if (user.UserNameId != null)
						   {
							   user.Name = user.Name + " (" + user.UserNameId + ")";
						   }
					   }
						// The cache is stored with the bracketed ids already added, which is what
						// the "(" check in Start relies on.
						Usercontext.SetSessionData(Config.Custfacilityemployees, AuditTargets);
					});
				}
			}
			catch (Exception ex)
			{
				ReportError(ex);
			}
		}



		private MvxCommand<AuditUser> _itemSelectedCommand;
		public System.Windows.Input.ICommand ItemSelectedCommand
		{
			get
			{
				_itemSelectedCommand = _itemSelectedCommand ?? new MvxCommand<AuditUser>(OnTargetSelected);
				return _itemSelectedCommand;
			}
		}

		void OnTargetSelected(AuditUser user)
		{
			if (user != null && user.Name != null)
			{
                // The name is cut at its first "(" and trimmed, so "Ann Lee (al2)" becomes "Ann
                // Lee"; this changes the object shared with the session cache.
                var t = user.Name.Split('(');
                user.Name = t[0].TrimEnd();
            }
            // A null user is still sent with the message before the view closes.
            SendMessage(MessageType.TargetSelected, "", user);
			Close(this);
		}
	}
}
