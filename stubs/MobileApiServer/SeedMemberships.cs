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
        /// Movie Club Platinum: its headers, benefits and the tickets or visits a year that earn
        /// it. The counts are each member's own (TierProgress).
        /// </summary>
        public SubscriptionTier PlatinumTier { get; set; }

        /// <summary>
        /// The HTML notice of the chain's courtesy pause, for the members it holds
        /// (AccountStatus.InPauseWithRGCPromise).
        /// </summary>
        public string CourtesyActiveMessage { get; set; }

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

        /// <summary>
        /// A member's progress towards Platinum from the ticket orders of this year: tickets are
        /// the seats bought and visits the distinct show days. Shows already past count as
        /// current and upcoming ones as pending. Null for a customer without a membership.
        /// </summary>
        public SubscriptionTier TierProgress(SeedCustomer customer)
        {
            if (PlatinumTier == null || !customer.Status.HasSubscriptionMembership)
                return null;
            var orders = customer.Tickets.Where(t => !t.Refunded && t.StartTime.Year == DateTime.Today.Year).ToList();
            var past = orders.Where(t => t.StartTime <= DateTime.Now).ToList();
            int Visits(IEnumerable<SeedTicket> tickets) => tickets.Select(t => t.StartTime.Date).Distinct().Count();
            var tier = JsonConvert.DeserializeObject<SubscriptionTier>(JsonConvert.SerializeObject(PlatinumTier));
            tier.TicketsCurrentProgressCount = past.Sum(t => t.Quantity);
            tier.TicketsPendingCount = orders.Sum(t => t.Quantity) - tier.TicketsCurrentProgressCount;
            tier.VisitsCurrentProgressCount = Visits(past);
            tier.VisitsPendingCount = Visits(orders) - tier.VisitsCurrentProgressCount;
            tier.TicketsRemainingStatusMessage = Remaining(tier.TicketsThreshold - tier.TicketsCurrentProgressCount, "ticket");
            tier.VisitsRemainingStatusMessage = Remaining(tier.VisitsThreshold - tier.VisitsCurrentProgressCount, "visit");
            tier.TicketsPendingMessage = Pending(tier.TicketsPendingCount, "ticket");
            tier.VisitsPendingMessage = Pending(tier.VisitsPendingCount, "visit");
            return tier;
        }

        /// <summary>
        /// A Platinum member who has reached neither threshold this year has to earn the tier again.
        /// </summary>
        public static bool IsRequalifying(SeedCustomer customer, SubscriptionTier progress) =>
            customer.Status.SubscriptionTier > 0 && progress != null
            && progress.TicketsCurrentProgressCount < progress.TicketsThreshold && progress.VisitsCurrentProgressCount < progress.VisitsThreshold;

        /// <summary>
        /// Home's progress panel, for a member outside the tier or requalifying.
        /// </summary>
        public Message TierProgressMessage(SeedCustomer customer)
        {
            var progress = TierProgress(customer);
            if (progress == null || (customer.Status.SubscriptionTier > 0 && !IsRequalifying(customer, progress)))
                return null;
            return new Message
            {
                Title = progress.SubscriptionTierHeader,
                Description = $"This year: {progress.TicketsCurrentProgressCount} of {progress.TicketsThreshold} tickets, {progress.VisitsCurrentProgressCount} of {progress.VisitsThreshold} visits. {progress.TicketsRemainingStatusMessage}"
            };
        }

        private static string Counted(int count, string noun) => $"{count} {noun}{(count == 1 ? "" : "s")}";

        private static string Remaining(int remaining, string noun) => remaining > 0
            ? $"{Counted(remaining, "more " + noun)} this year to earn Movie Club Platinum."
            : $"You have the {noun}s for Movie Club Platinum this year.";

        private static string Pending(int pending, string noun) => pending > 0
            ? $"{Counted(pending, noun)} pending until your movie has played."
            : null;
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

        /// <summary>
        /// A notice for this member on the Rewards tab, or null.
        /// </summary>
        public Bulletin CustomerBulletin { get; set; }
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
