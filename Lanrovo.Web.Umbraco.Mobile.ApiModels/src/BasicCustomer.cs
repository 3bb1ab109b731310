/*
 * Customer profile data: identity and contact fields, favorite theaters, loyalty and subscription
 * status, MFA flags, and terms and policy acceptance. All members are plain settable values;
 * nothing here derives the acceptance flags from the update dates.
 */
using Lanrovo.Framework.Enums.Subscriptions;
using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class BasicCustomer
    {
        #region Constructors
        public BasicCustomer()
        {
            // Only the favorites list is initialized; every other member keeps its type default,
            // so ProfileUpdateDate starts as DateTime.MinValue.
            FavoriteTheaters = new List<FavoriteTheater>();
        }
        #endregion

        #region Properties

        public int Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public DateTime ProfileUpdateDate { get; set; }

        public List<FavoriteTheater> FavoriteTheaters { get; set; }

        public bool EnableLoyaltyProgram { get; set; }

        public bool OptedIntoLoyaltyProgram { get; set; }

        public string PostalCode { get; set; }

        public string Phone { get; set; }

        public AccountStatus SubscriptionsAccountStatus { get; set; }

        /// <summary>
        /// Null when no date was supplied, unlike ProfileUpdateDate, which is non-nullable.
        /// </summary>
        public DateTime? PolicyDateUpdated { get; set; }

        public DateTime? TermsDateUpdated { get; set; }

        public bool MFAEnrolled { get; set; }

        public bool MFADeviceVerificationRequired { get; set; }

        public bool IsCustomerOptedOutSharing { get; set; }

        public bool PromptEnableMfaDuringSignIn { get; set; }

        public bool HasAcceptedTerms { get; set; }

        public bool HasAcceptedPolicy { get; set; }

        #endregion
    }
}
