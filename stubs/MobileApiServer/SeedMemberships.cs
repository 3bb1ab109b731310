// Part of the backend stand-in: the membership (Movie Club) data: the plans on offer, the
// benefits of each program, each customer's membership and the cards of the billing site's
// wallet, and the purchases made. The membership's status is the customer's Status.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Framework.Enums.Subscriptions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class Seed
    {
        public List<SeedPlan> MembershipPlans { get; set; } = new List<SeedPlan>();
        public List<Benefits> MembershipBenefits { get; set; } = new List<Benefits>();
        public List<string> PauseBenefits { get; set; } = new List<string>();
        public int PauseMonths { get; set; }
        public decimal MembershipTaxRate { get; set; }
        public int JoinPoints { get; set; }
        public List<SeedMembership> Memberships { get; set; } = new List<SeedMembership>();

        /// <summary>
        /// What a new member fills in on the billing site's sign-up form, standing in for typing.
        /// </summary>
        public SeedSignUpForm WebSignUpForm { get; set; }

        public List<SubscriptionConfirmation> SubscriptionConfirmations { get; set; } = new List<SubscriptionConfirmation>();

        public SeedPlan Plan(PlanType planType) => MembershipPlans.FirstOrDefault(p => p.PlanType == planType);

        /// <summary>
        /// The customer's membership record, made on first use (a customer without one has no
        /// plan and an empty wallet).
        /// </summary>
        public SeedMembership Membership(int customerId)
        {
            var membership = Memberships.FirstOrDefault(m => m.CustomerId == customerId);
            if (membership == null)
                Memberships.Add(membership = new SeedMembership { CustomerId = customerId });
            return membership;
        }
    }

    public sealed class SeedPlan
    {
        public PlanType PlanType { get; set; }
        public string PlanName { get; set; }
        public decimal Price { get; set; }
        public string PriceLabel { get; set; }
        public decimal BasePlanPrice { get; set; }
        public int Months { get; set; }
        public string Description { get; set; }
    }

    public sealed class SeedCard
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public string LastFour { get; set; }
        public DateTime Expires { get; set; }

        [JsonIgnore]
        public bool IsExpired => Expires < DateTime.Today;
    }

    public sealed class SeedMembership
    {
        public int CustomerId { get; set; }
        public PlanType? PlanType { get; set; }
        public PlanType? PendingPlanType { get; set; }
        public decimal CumulativeSavings { get; set; }
        public bool InDelayBilling { get; set; }

        /// <summary>
        /// The card billed, and the other cards saved in the billing site's wallet.
        /// </summary>
        public SeedCard Card { get; set; }
        public List<SeedCard> Wallet { get; set; } = new List<SeedCard>();

        public ChangePlanConfirmation LastPlanChange { get; set; }
    }

    public sealed class SeedSignUpForm
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string PostalCode { get; set; }
        public SeedCard Card { get; set; }
    }
}
