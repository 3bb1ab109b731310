/*
 * Turns a purchase confirmation plus the current account into a flat string map of customer and
 * transaction fields for the Aldevik service, and gates that service on resolved dependencies and
 * an app setting. The services are resolved once in the constructor, while the customer-derived
 * properties re-read Account.Instance and MobileApp.Instance on every access, so two calls can see
 * different values if the login state changes between them. Each public method catches and logs
 * its own exceptions rather than letting them reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Utilities
{
    /// <summary>
    /// Builds customer and purchase attributes for the Aldevik service and reports whether it is
    /// enabled and initialised; customer fields are read fresh from the account on every call.
    /// </summary>
    public class AldevikSDKHelper
    {
        private IAldevikService _aldevikService;
        private IDataPrivacyMgr _dataPrivacyMgr;

        /// <summary>
        /// "loggedin" only when IsLoggedIn is exactly true; a null Account.Instance counts as a
        /// guest.
        /// </summary>
        private string CustomerType => Account.Instance?.IsLoggedIn == true ? "loggedin" : "guest";
        /// <summary>
        /// A logged-in account with a null Customer yields null, not "-1", because the
        /// null-conditional chain stops before ToString.
        /// </summary>
        private string CustomerId => Account.Instance?.IsLoggedIn == true ? Account.Instance?.Customer?.Id.ToString() : "-1";
        /// <summary>
        /// Only null falls back to "Guest"; an empty first name is passed through unchanged, and
        /// LastName below follows the same rule with "User".
        /// </summary>
        private string FirstName => Account.Instance?.Customer?.FirstName != null ? Account.Instance?.Customer?.FirstName : "Guest";
        private string LastName => Account.Instance?.Customer?.LastName != null ? Account.Instance?.Customer?.LastName : "User";
        /// <summary>
        /// Sent as the text "true" or "false", so any build that is not release mode is reported as
        /// sandbox.
        /// </summary>
        private string IsSandbox => MobileApp.Instance.AppEnvironment.IsReleaseMode ? "false" : "true";

        /// <summary>
        /// A null scope leaves both services null, which makes IsAldevikSDKEnabled return false and
        /// InitializeAldevikSDK do nothing.
        /// </summary>
        public AldevikSDKHelper(ILifetimeScope scope)
        {
            _aldevikService = scope?.Resolve<IAldevikService>();
            _dataPrivacyMgr = scope?.Resolve<IDataPrivacyMgr>();
        }

        /// <summary>
        /// Returns true whenever InitializeSDK does not throw, which includes the case where the
        /// service is null and no call is made; exceptions are logged and give false.
        /// </summary>
        public bool InitializeAldevikSDK()
        {
            var isInitialized = false;

            try
            {
                _aldevikService?.InitializeSDK(MobileApp.Instance.AppEnvironment.AldevikSDKAccountId);
                isInitialized = true;
            }
            catch (Exception e)
            {
                MobileApp.Instance?.LogException(e);
            }

            return isInitialized;
        }

        /// <summary>
        /// False if either service is missing, if ShowAldevikAdView is off, or if anything in the
        /// check throws, with the exception logged.
        /// </summary>
        public async Task<bool> IsAldevikSDKEnabled()
        {
            try
            {
                if (_aldevikService == null || _dataPrivacyMgr == null)
                    return false;

                var isTrackingAllowed = await IsTrackingAllowed();
                return MobileApp.Instance.Settings.ShowAldevikAdView
                        && isTrackingAllowed;
            }
            catch (Exception e)
            {
                MobileApp.Instance?.LogException(e);
                return false;
            }
        }

        private Task<bool> IsTrackingAllowed()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// A null confirmation returns an empty map. If a later line throws, for example a null
        /// Confirmation on ToString, the entries already added stay in the returned map. Values may
        /// be null, for example member_status or zipcode.
        /// </summary>
        public Dictionary<string, string> GetTicketPurchaseAttributes(TicketConfirmation ticketConfirmation, bool hasConcessionItems)
        {
            var ticketPurchaseAttributes = new Dictionary<string, string>();
            if (ticketConfirmation != null)
            {
                try
                {
                    // With hasConcessionItems true the value is "Movie|SIAT", otherwise "Movie".
                    var transactionType = hasConcessionItems ? "Movie|SIAT" : "Movie";

                    // Keys are added with Add, so each key must appear once; a repeated key would
                    // throw and cut the map short at that point.
                    ticketPurchaseAttributes.Add("emailsha256", EmailHelper.GetHashedEmail(ticketConfirmation?.Email, true));
                    ticketPurchaseAttributes.Add("firstname", FirstName);
                    ticketPurchaseAttributes.Add("lastname", LastName);
                    ticketPurchaseAttributes.Add("customertype", CustomerType);
                    ticketPurchaseAttributes.Add("member_status", Account.Instance?.CustomerAnalyticsType);
                    ticketPurchaseAttributes.Add("transactiontype", transactionType);
                    ticketPurchaseAttributes.Add("clientcustomerid", CustomerId);
                    ticketPurchaseAttributes.Add("confirmationref", ticketConfirmation.Confirmation.ToString());
                    ticketPurchaseAttributes.Add("transactionid", ticketConfirmation.TransactionId.ToString());
                    ticketPurchaseAttributes.Add("amount", ticketConfirmation.Amount.ToString());
                    ticketPurchaseAttributes.Add("zipcode", ticketConfirmation?.Theater?.ZipCode);
                    ticketPurchaseAttributes.Add("currency", "USD");
                    ticketPurchaseAttributes.Add("language", "EN");
                    ticketPurchaseAttributes.Add("sandbox", IsSandbox);
                }
                catch(Exception e)
                {
                    MobileApp.Instance.LogException(e);
                }
            }
            return ticketPurchaseAttributes;
        }

        /// <summary>
        /// Produces the same key set as the ticket map, with transactiontype fixed to "SIAT" and
        /// the same partial-result behaviour on failure.
        /// </summary>
        public Dictionary<string, string> GetConcessionPurchaseAttributes(ConcessionConfirmation confirmation)
        {
            var concessionPurchaseAttributes = new Dictionary<string, string>();
            if (confirmation != null)
            {
                try
                {
                    concessionPurchaseAttributes.Add("emailsha256", EmailHelper.GetHashedEmail(confirmation?.Email, true));
                    concessionPurchaseAttributes.Add("firstname", FirstName);
                    concessionPurchaseAttributes.Add("lastname", LastName);
                    concessionPurchaseAttributes.Add("customertype", CustomerType);
                    concessionPurchaseAttributes.Add("member_status", Account.Instance?.CustomerAnalyticsType);
                    concessionPurchaseAttributes.Add("transactiontype", "SIAT");
                    concessionPurchaseAttributes.Add("clientcustomerid", CustomerId);
                    concessionPurchaseAttributes.Add("confirmationref", confirmation.Confirmation.ToString());
                    concessionPurchaseAttributes.Add("transactionid", confirmation.TransactionId.ToString());
                    concessionPurchaseAttributes.Add("amount", confirmation.Amount.ToString());
                    concessionPurchaseAttributes.Add("zipcode", confirmation?.Theater?.ZipCode);
                    concessionPurchaseAttributes.Add("currency", "USD");
                    concessionPurchaseAttributes.Add("language", "EN");
                    concessionPurchaseAttributes.Add("sandbox", IsSandbox);
                }
                catch(Exception e)
                {
                    MobileApp.Instance.LogException(e);
                }
            }
            return concessionPurchaseAttributes;
        }
    }
}
