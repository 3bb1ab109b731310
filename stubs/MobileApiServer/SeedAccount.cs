// Part of the backend stand-in: what it keeps of a customer's account beyond signing in: verified
// devices and the two-step code in flight, the shipping address, e-mail subscription, saved card,
// store credit and the notices of points about to expire.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class Seed
    {
        public int NextCustomerId() => Customers.Max(c => c.Customer.Id) + 1;
    }

    public sealed partial class SeedCustomer
    {
        public List<VerifiedDevice> VerifiedDevices { get; set; } = new List<VerifiedDevice>();
        public Address ShippingAddress { get; set; }
        public bool EmailSubscriber { get; set; }
        public PaymentMethod PaymentMethod { get; set; }
        public List<StoreCredit> StoreCredits { get; set; } = new List<StoreCredit>();
        public List<ExpirationMessage> ExpirationMessages { get; set; } = new List<ExpirationMessage>();

        /// <summary>
        /// Sessions signed in on a device that two-step verification has not yet verified.
        /// </summary>
        [JsonIgnore]
        public HashSet<string> UnverifiedSessions { get; } = new HashSet<string>();

        /// <summary>
        /// The last code sent, when it was sent, and the wrong tries since.
        /// </summary>
        [JsonIgnore]
        public string Code { get; set; }
        [JsonIgnore]
        public DateTime CodeSent { get; set; }
        [JsonIgnore]
        public int WrongCodes { get; set; }

        /// <summary>
        /// Set once the customer asked to delete the account; the link mailed completes it.
        /// </summary>
        [JsonIgnore]
        public bool DeletionRequested { get; set; }
    }
}
