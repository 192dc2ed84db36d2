/*
 * Keeps the signed-in user's state in memory. Authenticate sends the credential through the HTTP
 * service. When the result includes a user, it stores the login status, replaces the default HTTP
 * headers with the user id, name and token, and loads the user's customers. It then uses the saved
 * preference to pick the current facility and customer, and records that customer in the session
 * store. LogOff empties the collections and nulls the selections and login status, which makes
 * IsLoggedIn false.
 */
using Ralvavex.RenroZo.UserManagement.Model.User;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvriRia.Core.Models;
using Ralvavex.RenroZo.Audit.Model;
using MvvmCross.Platform;
using ValueDescription = EvriRia.Core.Models.ValueDescription;

namespace EvriRia.Core.Services
{
	public class UserContextService : IUserContextService
	{

		#region [ Implementation of IUserContextService  ]

		public UserContextService()
		{
			// Both services are resolved from the MvvmCross container here, so they must be
			// registered before this class is constructed.
			_httpService = Mvx.Resolve<IHttpService>();
			_auditservice = Mvx.Resolve<IAuditService>();
		}

		public Customer CurrentCustomer
		{
			get { return _currentcustomer; }
			set { _currentcustomer = value; }
		}

		public LoginStatus LoginStatus
		{
			get
			{
				return _loginstatus;
			}
			private set
			{
				_loginstatus = value;
			}
		}


		public object GetSessionData(string key)
		{
			if(_sessiondata.ContainsKey(key))
			{
				return _sessiondata[key];
			}

			return null;
		}


		public void SetSessionData(string key,object value)
		{
			if(_sessiondata.ContainsKey(key))
			{
				_sessiondata[key] = value;
				return;
			}
			_sessiondata.Add(key,value);
		}

		public List<UserFacility> SelectedCustFacilities
		{
			get
			{
				return _selectedcustfacilities;
			}
			set
			{
				_selectedcustfacilities = value;
			}
		}


		public List<Category> CategoriesData
		{
			get { return _categoriesData; }
			set { _categoriesData = value; }
		}

	    public List<Customer> UserCustomers
	    {
	        get { return _usercustomers; }
	        protected set { _usercustomers = value; }
	    }

		public ValueDescription CurrentFacility
		{
			get
			{
				return _currentfacility;
			}
			set
			{
				_currentfacility = value;
			}
		}

		public bool IsLoggedIn()
		{
			// True only when a login status exists and its token is non-empty.
			return !string.IsNullOrEmpty(LoginStatus?.Token);
		}


		public bool CanPerformReview()
		{
			// True when any top-level menu has a submenu item titled exactly 'Review and SignOff';
			// Find yields null for menus without one.
			return _loginstatus.User.Menu.Select(menu => menu.SubMenu.Find(x => x.Title == "Review and SignOff")).Any(signoffmenu => signoffmenu != null);
		}

		public async Task<LoginStatus> Authenticate(Credential credential)
		{
			LoginStatus status = await _authenticate(credential);

		    // A null status, or one without a user, is returned as is and leaves the previous
		    // login status in place.
		    if (status?.User == null)
		    {
		        return status;
		    }
		    _loginstatus = status;
		    // The headers are replaced before the audit-service calls below are made.
		    _httpService.DefaultHeader.Clear();
		    _httpService.DefaultHeader.Add("UserId", status.User.UserId.ToString());
		    _httpService.DefaultHeader.Add("UserName", status.User.UserName);
		    _httpService.DefaultHeader.Add("Token", status.Token);
		    UserCustomers = await _auditservice.GetCustomersWithAppEnvironmentKey(status.User.UserId, 7);
		    var currentpref = await _auditservice.GetUserPreference(status.User.UserId);
		    // Without a preference, the current customer, facility and session entry are left
		    // unset.
		    if (currentpref == null)
		    {
		        return status;
		    }
		    CurrentFacility = new ValueDescription { Value = currentpref.DefaultFacility };
		    // FindLast means the last customer with the preferred id wins; when none matches, the
		    // first customer in the list is used.
		    CurrentCustomer = UserCustomers.FindLast(x => x.CustId == currentpref.DefaultCustId);
		    if (CurrentCustomer == null)
		    {
		        CurrentCustomer = UserCustomers[0];
		    }
		    SetSessionData(Config.Selectedcustomerkey, CurrentCustomer);
		    return status;
		}

		public void LogOff()
		{
		    // The lists are cleared in place, so any caller still holding these list references
		    // sees them emptied too.
		    SelectedCustFacilities?.Clear();
		    _sessiondata?.Clear();
		    CategoriesData?.Clear();
		    UserCustomers?.Clear();
		    CurrentCustomer = null;
		    CurrentFacility = null;
		    LoginStatus = null;
		}
		#endregion
		#region [  Private Methods  ]
		private async Task<LoginStatus> _authenticate(Credential credential)
		{
			var responseStatus = await _httpService.PutAsync<Credential>("api/security/Authenticate/", credential);

			// A null response gives null; otherwise the body is read as a string and deserialized
			// with Newtonsoft.Json.
			return responseStatus == null ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<LoginStatus>(await responseStatus.Content.ReadAsStringAsync());
		}
		#endregion
		#region [  private members  ]
		private Customer _currentcustomer;
		private readonly IHttpService _httpService;
		private readonly IAuditService _auditservice;
		private LoginStatus _loginstatus;
		private readonly Dictionary<string,object> _sessiondata = new Dictionary<string,object>();
		private List<UserFacility> _selectedcustfacilities;
		private List<Category> _categoriesData;
		private List<Customer> _usercustomers;
		private ValueDescription _currentfacility;
		#endregion
	}
}
