/*
 * The contract for the signed-in user's state: authentication, the login result, the customer
 * list, the current customer and facility, cached categories and facilities, a keyed session
 * store, log-off and a review-permission check.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralvavex.RenroZo.Audit.Model;
using EvriRia.Core.Models;
using Ralvavex.RenroZo.UserManagement.Model.User;
using ValueDescription = EvriRia.Core.Models.ValueDescription;

namespace EvriRia.Core.Services
{
    public interface IUserContextService
    {
        Task<LoginStatus> Authenticate(Credential credential);

        bool IsLoggedIn();

        LoginStatus LoginStatus { get; }

        List<Customer> UserCustomers { get; }

        Customer CurrentCustomer { get; set; }

        ValueDescription CurrentFacility { get; set; }

		List<Category> CategoriesData { get; set; }

		List<UserFacility> SelectedCustFacilities { get; set; }

        /// <summary>
        /// The shown implementation returns null for an unknown key.
        /// </summary>
        object GetSessionData(string key);

        void SetSessionData(string key,object value);

        void LogOff();

		bool CanPerformReview();
	}
}
