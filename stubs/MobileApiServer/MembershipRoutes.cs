// Part of the backend stand-in: the membership service (Base/Subscriptions/) and the billing
// site's membership pages (/subscriptions/mobile), plain HTML whose links make the change, record
// it, and lead on to the address the app watches for.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Lanrovo.Framework.Enums.Customer;
using Lanrovo.Framework.Enums.Subscriptions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Action = Lanrovo.Framework.Enums.Subscriptions.Action;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class BackendServer
    {
        private static readonly CultureInfo Us = CultureInfo.GetCultureInfo("en-US");

        private void AddMembershipRoutes()
        {
            Get("Base/Subscriptions/SubscriptionsMainV3/{id}", call => call.ForCustomer("id", customer =>
            {
                var membership = Data.Membership(customer.Customer.Id);
                var progress = Data.TierProgress(customer);
                var welcome = customer.Status.SubscriptionTier > 0 ? customer.Status.HomePageSubscriptionsTierWelcomeMessage : null;
                var courtesy = customer.Status.AccountStatus == AccountStatus.InPauseWithRGCPromise;
                return Reply.Ok(new SubscriptionsMainV3
                {
                    MovieClubPrice = (Data.Plan(membership.PlanType ?? PlanType.Monthly)?.Price).GetValueOrDefault(),
                    NextBillingDate = customer.Status.NextBillingDate,
                    PauseDuration = Data.PauseMonths,
                    BenefitsList = Data.MembershipBenefits,
                    CanDelayBilling = CanDelayBilling(customer, membership),
                    IsInDelayBillingPeriod = membership.InDelayBilling,
                    CumulativeSavings = membership.CumulativeSavings,
                    CurrentTier = progress,
                    IsInMCPRequalify = Seed.IsRequalifying(customer, progress),
                    ShowTierWelcome = welcome != null,
                    CurrentTierWelcomeMessage = welcome == null ? null
                        : $"<h3>{WebUtility.HtmlEncode(welcome.Title)}</h3><p>{WebUtility.HtmlEncode(welcome.Description)}</p>",
                    CustomerBulletin = membership.CustomerBulletin,
                    IsCourtesyActive = courtesy,
                    CourtesyActiveMessage = courtesy ? Data.CourtesyActiveMessage : null,
                    UnPausePhase = courtesy ? 1 : 0
                });
            }));

            Get("Base/Subscriptions/GetManageMembershipInfo/{id}", call => call.ForCustomer("id", customer =>
            {
                var membership = Data.Membership(customer.Customer.Id);
                if (membership.Card == null)
                    return Reply.Error("There is no membership on this account.");
                return Reply.Ok(new ManageMembershipInfo
                {
                    BillingPaymentType = membership.Card.Type,
                    BillingPaymentName = membership.Card.Name,
                    BillingPaymentNumber = membership.Card.LastFour,
                    // After a switch the next bill is the new plan's price.
                    NextBillingAmount = Data.Plan(membership.PendingPlanType ?? membership.PlanType.Value).Price
                });
            }));

            Get("Base/Subscriptions/SubscriptionsConfirmation/{confirmationId}", call =>
            {
                var confirmation = Data.SubscriptionConfirmations.FirstOrDefault(c => c.Confirmation == call.Long("confirmationId"));
                if (confirmation == null)
                    return Reply.Error("That confirmation was not found.");
                // A signed-in customer sees only their own purchases; a new member signs in after.
                var customer = call.TokenCustomer;
                if (customer != null && !string.Equals(customer.Customer.Email, confirmation.Email, StringComparison.OrdinalIgnoreCase))
                    return Reply.Forbidden();
                return Reply.Ok(confirmation);
            });

            // The membership's billing history, newest first.
            Get("Base/Customer/GetRecurringPaymentsMini/{id}/{skip}/{take}", call => call.ForCustomer("id", customer => Reply.Ok(Data.SubscriptionConfirmations
                .Where(c => string.Equals(c.Email, customer.Customer.Email, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(c => c.TransactionDate).Skip(call.Int("skip")).Take(call.Int("take"))
                .Select(c => new SubscriptionConfirmationMini { Confirmation = c.Confirmation, TransactionDate = c.TransactionDate, MembershipPrice = c.MembershipPrice, PlanType = c.PlanType, MembershipType = c.MembershipType })
                .ToList())));

            Post("Base/Subscriptions/ChangeMembership/{id}/{action}", call => call.ForCustomer("id", customer =>
            {
                var membership = Data.Membership(customer.Customer.Id);
                return Reply.Ok((Action)call.Int("action") switch
                {
                    Action.Pause => Pause(customer, membership),
                    Action.Delay => DelayBilling(customer, membership),
                    Action.Upgrade => Upgrade(customer, membership),
                    Action.Reactivate => Reactivate(customer, membership),
                    _ => new ChangeMembershipConfirmation()
                });
            }));

            Get("Base/Subscriptions/GetMcPauseConfirmation/{id}", call => call.ForCustomer("id", customer =>
            {
                var status = customer.Status;
                if (!status.HasPendingPause)
                    return Reply.Error("No pause is scheduled.");
                return Reply.Ok(new ChangeMembershipConfirmation
                {
                    Success = true,
                    PauseDate = status.PauseStartDate,
                    PauseDuration = Data.PauseMonths,
                    PauseBenefits = Data.PauseBenefits
                });
            }));

            Get("Base/Subscriptions/GetSubscriptionPlans/{id}", call => call.ForCustomer("id", customer =>
            {
                var membership = Data.Membership(customer.Customer.Id);
                if (membership.PlanType == null)
                    return Reply.Error("There is no membership on this account.");
                var pending = membership.PendingPlanType == null ? null : Data.Plan(membership.PendingPlanType.Value);
                var annual = Data.Plan(PlanType.Annual);
                return Reply.Ok(new CustomerSubscriptionPlans
                {
                    SubscriptionPlans = Data.MembershipPlans.Select(p => new SubscriptionPlan
                    {
                        PlanType = p.PlanType,
                        PlanName = p.PlanName,
                        PlanPrice = p.Price.ToString("C", Us),
                        PriceLabel = p.PriceLabel,
                        BasePlanPrice = p.BasePlanPrice,
                        SavingsAmount = p.BasePlanPrice > 0 ? p.BasePlanPrice - p.Price : 0,
                        IsCurrentPlan = p.PlanType == membership.PlanType
                    }).ToList(),
                    PendingPlanChangeToolTip = pending == null ? null
                        : $"Your switch to the {pending.PlanName} plan takes effect on {Day(customer.Status.NextBillingDate)}.",
                    AnnualPlanRenewalRateMessage = annual == null ? null : $"Annual plans renew at {annual.Price.ToString("C", Us)} {annual.PriceLabel}."
                });
            }));

            Get("Base/Subscriptions/ChangePlan/{id}/{planType}", call => call.ForCustomer("id", customer =>
                Reply.Ok(ChangePlan(customer, Data.Membership(customer.Customer.Id), (PlanType)call.Int("planType")))));

            Get("Base/Subscriptions/ChangePlanConfirmation/{id}", call => call.ForCustomer("id", customer =>
                Reply.Ok(Data.Membership(customer.Customer.Id).LastPlanChange ?? new ChangePlanConfirmation())));

            AddMembershipPages();
        }

        #region Membership changes

        private static string Day(DateTime date) => date.ToString("MMMM d, yyyy", Us);

        /// <summary>
        /// Billing changes need a card that is being paid; a failed payment is fixed first.
        /// </summary>
        private static bool CanChange(SeedCustomer customer, SeedMembership membership) =>
            membership.PlanType != null && customer.Status.IsActive && customer.Status.PaymentStatus != PaymentStatus.Invalid;

        private static bool CanDelayBilling(SeedCustomer customer, SeedMembership membership) =>
            CanChange(customer, membership) && !customer.Status.HasPendingPause && !membership.InDelayBilling;

        /// <summary>
        /// The pause starts on the next billing date and lasts the service's pause length.
        /// </summary>
        private ChangeMembershipConfirmation Pause(SeedCustomer customer, SeedMembership membership)
        {
            var status = customer.Status;
            if (!CanChange(customer, membership) || status.HasPendingPause || membership.InDelayBilling)
                return new ChangeMembershipConfirmation();
            status.HasPendingPause = true;
            status.PauseStartDate = status.NextBillingDate;
            status.PauseEndDate = status.NextBillingDate.AddMonths(Data.PauseMonths);
            return new ChangeMembershipConfirmation
            {
                Success = true,
                PauseDate = status.PauseStartDate,
                PauseDuration = Data.PauseMonths,
                PauseBenefits = Data.PauseBenefits
            };
        }

        /// <summary>
        /// Billing stops from today for the pause length; the benefits stay.
        /// </summary>
        private ChangeMembershipConfirmation DelayBilling(SeedCustomer customer, SeedMembership membership)
        {
            if (!CanDelayBilling(customer, membership))
                return new ChangeMembershipConfirmation();
            var delayedFrom = customer.Status.NextBillingDate;
            membership.InDelayBilling = true;
            customer.Status.NextBillingDate = delayedFrom.AddMonths(Data.PauseMonths);
            return new ChangeMembershipConfirmation { Success = true, PauseDate = delayedFrom, PauseDuration = Data.PauseMonths };
        }

        private ChangeMembershipConfirmation Upgrade(SeedCustomer customer, SeedMembership membership)
        {
            if (!CanChange(customer, membership) || customer.Status.Program != Program.Membership)
                return new ChangeMembershipConfirmation();
            customer.Status.Program = Program.MovieClub;
            return Welcome(customer);
        }

        /// <summary>
        /// Makes a cancelled, paused or pause-pending membership active again. A paused one is
        /// billed today and starts a new billing period.
        /// </summary>
        private ChangeMembershipConfirmation Reactivate(SeedCustomer customer, SeedMembership membership)
        {
            var status = customer.Status;
            if (membership.PlanType == null || status.PaymentStatus == PaymentStatus.Invalid
                || !(status.AccountStatus == AccountStatus.Canceled || status.CanResume))
                return new ChangeMembershipConfirmation();
            if (status.IsPaused || status.NextBillingDate < DateTime.Today)
                status.NextBillingDate = DateTime.Today.AddMonths(Data.Plan(membership.PlanType.Value).Months);
            status.AccountStatus = AccountStatus.Active;
            status.HasPendingPause = false;
            status.PauseStartDate = null;
            status.PauseEndDate = null;
            membership.PendingPlanType = null;
            return Welcome(customer);
        }

        private ChangeMembershipConfirmation Welcome(SeedCustomer customer) => new ChangeMembershipConfirmation
        {
            Success = true,
            BenefitsText = string.Join(" ", Data.MembershipBenefits.Where(b => b.Program == customer.Status.Program).SelectMany(b => b.CurrentSubscriptionBenefits)),
            CreditsText = "Your unused credits stay on your account."
        };

        /// <summary>
        /// A switch takes effect on the next billing date; choosing the current plan drops a
        /// pending switch.
        /// </summary>
        private ChangePlanConfirmation ChangePlan(SeedCustomer customer, SeedMembership membership, PlanType planType)
        {
            var plan = Data.Plan(planType);
            if (plan == null || !CanChange(customer, membership))
                return new ChangePlanConfirmation();
            var status = customer.Status;
            if (planType == membership.PlanType)
            {
                membership.PendingPlanType = null;
                status.AccountStatus = AccountStatus.Active;
                membership.LastPlanChange = new ChangePlanConfirmation
                {
                    Success = true,
                    ChangePlanConfirmationHeader = "Your plan stays the same",
                    ChangePlanConfirmationText = $"You stay on the {plan.PlanName} plan."
                };
            }
            else
            {
                membership.PendingPlanType = planType;
                status.AccountStatus = AccountStatus.PendingPlanChange;
                membership.LastPlanChange = new ChangePlanConfirmation
                {
                    Success = true,
                    ChangePlanConfirmationHeader = "Your plan is changing",
                    ChangePlanConfirmationText = $"You switch to the {plan.PlanName} plan ({plan.Price.ToString("C", Us)} {plan.PriceLabel}) on {Day(status.NextBillingDate)}, your next billing date."
                };
            }
            return membership.LastPlanChange;
        }

        /// <summary>
        /// The benefits last to the end of the period already paid for.
        /// </summary>
        private static bool Cancel(SeedCustomer customer, SeedMembership membership)
        {
            var status = customer.Status;
            if (membership.PlanType == null || !status.CanCancel)
                return false;
            status.AccountStatus = AccountStatus.Canceled;
            status.HasPendingPause = false;
            status.PauseStartDate = null;
            status.PauseEndDate = null;
            membership.PendingPlanType = null;
            membership.InDelayBilling = false;
            return true;
        }

        /// <summary>
        /// Bills the first period of the plan to the card and records the purchase.
        /// </summary>
        private SubscriptionConfirmation Join(SeedCustomer customer, SeedMembership membership, SeedPlan plan, SeedCard card)
        {
            var tax = Math.Round(plan.Price * Data.MembershipTaxRate, 2);
            membership.PlanType = plan.PlanType;
            membership.PendingPlanType = null;
            membership.InDelayBilling = false;
            membership.Card = card;
            membership.Wallet.Remove(card);
            customer.Status = new CustomerAccountStatus
            {
                AccountStatus = AccountStatus.Active,
                Program = Program.Membership,
                PaymentStatus = PaymentStatus.Valid,
                SubscriptionTierName = "Movie Club",
                NextBillingDate = DateTime.Today.AddMonths(plan.Months)
            };
            customer.Points += Data.JoinPoints;
            var confirmation = new SubscriptionConfirmation
            {
                Confirmation = Data.SubscriptionConfirmations.Max(c => (long?)c.Confirmation).GetValueOrDefault(880000) + 1,
                Email = customer.Customer.Email,
                TransactionDate = DateTime.Now,
                MembershipPrice = plan.Price,
                Tax = tax,
                Amount = plan.Price + tax,
                TaxDescription = $"Sales tax of {Data.MembershipTaxRate:P0} on the membership price.",
                PlanType = plan.PlanType,
                MembershipType = plan.PlanName,
                MembershipDescription = plan.Description,
                NextBillingDate = customer.Status.NextBillingDate,
                Payments = new List<Payment> { new Payment { PaymentType = card.Type, CardNumber = "************" + card.LastFour, Amount = plan.Price + tax } },
                LoyaltyConfirmation = new LoyaltyConfirmation
                {
                    TotalMessage = $"You earned {Data.JoinPoints} points.",
                    LoyaltyResultMessages = new List<LoyaltyResultMessage> { new LoyaltyResultMessage { Caption = "Joining Movie Club", Message = $"{Data.JoinPoints} points" } }
                }
            };
            Data.SubscriptionConfirmations.Add(confirmation);
            return confirmation;
        }

        #endregion

        #region Billing site pages

        private void AddMembershipPages()
        {
            Get("subscriptions/mobile", call =>
            {
                var customer = WebCustomer(call);
                switch (call.Query("mode").ToLowerInvariant())
                {
                    case "signup":
                        return SignUpPage(call, customer);
                    case "cancel":
                        return customer == null ? SignInPage() : CancelPage(call, customer);
                    case "editpayment":
                        return customer == null ? SignInPage() : EditPaymentPage(call, customer, null);
                    default:
                        return Reply.NotFound();
                }
            });

            Get("subscriptions/mobile/checkout", call =>
            {
                var customer = WebCustomer(call);
                var plan = Data.Plan((PlanType)QueryInt(call, "plan"));
                if (plan == null)
                    return Reply.NotFound();
                var price = $"{plan.Price.ToString("C", Us)} {plan.PriceLabel}";
                if (customer == null)
                {
                    var form = Data.WebSignUpForm;
                    return Page($"Join {plan.PlanName}",
                        $"New member: {form.FirstName} {form.LastName}, {form.Email}.",
                        ($"subscriptions/mobile/join?plan={(int)plan.PlanType}&card=new", $"Create account and pay {price} with {form.Card.Type} ending {form.Card.LastFour}"),
                        (SignInAddress, "Sign in to join"));
                }
                var wallet = Data.Membership(customer.Customer.Id).Wallet;
                return Page($"Join {plan.PlanName}", "Choose the card to bill.",
                    wallet.Select((card, i) => ($"subscriptions/mobile/join?plan={(int)plan.PlanType}&card={i}&{Auth(call, customer)}", $"Pay {price} with {card.Type} ending {card.LastFour}")).ToArray());
            });

            Get("subscriptions/mobile/join", call =>
            {
                var customer = WebCustomer(call);
                var plan = Data.Plan((PlanType)QueryInt(call, "plan"));
                if (plan == null)
                    return Reply.NotFound();
                SeedCard card;
                if (customer == null)
                {
                    var form = Data.WebSignUpForm;
                    if (Data.CustomerByEmail(form.Email) != null)
                        return Page("Account exists", $"There is already an account for {form.Email}.", (SignInAddress, $"{form.Email} has an account - sign in to join"));
                    customer = new SeedCustomer
                    {
                        Password = form.Password,
                        Customer = new Customer
                        {
                            Id = Data.Customers.Max(c => c.Customer.Id) + 1,
                            FirstName = form.FirstName,
                            LastName = form.LastName,
                            Email = form.Email,
                            PostalCode = form.PostalCode,
                            EnableLoyaltyProgram = true,
                            OptedIntoLoyaltyProgram = true,
                            HasAcceptedTerms = true,
                            HasAcceptedPolicy = true,
                            TermsDateUpdated = DateTime.UtcNow,
                            PolicyDateUpdated = DateTime.UtcNow
                        }
                    };
                    Data.Customers.Add(customer);
                    card = form.Card;
                }
                else
                {
                    var wallet = Data.Membership(customer.Customer.Id).Wallet;
                    var index = QueryInt(call, "card");
                    if (index < 0 || index >= wallet.Count)
                        return Reply.NotFound();
                    card = wallet[index];
                    if (card.IsExpired)
                        return Page("Card declined", $"{card.Type} ending {card.LastFour} expired on {Day(card.Expires)}.",
                            ($"subscriptions/mobile/checkout?plan={(int)plan.PlanType}&{Auth(call, customer)}", $"{card.Type} ending {card.LastFour} has expired - choose another card"));
                    if (customer.Status.HasSubscriptionMembership)
                        return Page("Already a member", "This account already has a membership.");
                }
                var confirmation = Join(customer, Data.Membership(customer.Customer.Id), plan, card);
                return Page("Welcome to Movie Club", $"Confirmation {confirmation.Confirmation}.",
                    ($"mobileappconfirmation.aspx?cnum={confirmation.Confirmation}", "Continue"));
            });

            // Platinum progress, for the member the address names, on the lane SelectedTab picks
            // (1 tickets, 2 visits).
            Get("tier-progress/mobile", call =>
            {
                var (customer, _) = PageCustomer(call);
                var progress = customer == null ? null : Data.TierProgress(customer);
                if (progress == null)
                    return Page("Platinum Progress", $"<p>{(customer == null ? "Sign in to see your progress towards Movie Club Platinum." : "Join Movie Club to earn Movie Club Platinum.")}</p>");
                var visits = QueryInt(call, "SelectedTab") == 2;
                var lines = visits
                    ? new[] { $"Visits: {progress.VisitsCurrentProgressCount} of {progress.VisitsThreshold}, {progress.VisitsPendingCount} pending", progress.VisitsRemainingStatusMessage, progress.VisitsPendingMessage }
                    : new[] { $"Tickets: {progress.TicketsCurrentProgressCount} of {progress.TicketsThreshold}, {progress.TicketsPendingCount} pending", progress.TicketsRemainingStatusMessage, progress.TicketsPendingMessage };
                return Page(progress.SubscriptionTierHeader,
                    string.Concat(lines.Prepend($"{customer.Customer.FirstName} {customer.Customer.LastName}").Where(l => l != null).Select(l => $"<p>{Encode(l)}</p>")));
            });

            Get("mobileappconfirmation.aspx", call => Page("Thank you", $"Confirmation {call.Query("cnum")}."));

            Get("subscriptions/mobile/cancel", call =>
            {
                var customer = WebCustomer(call);
                if (customer == null)
                    return SignInPage();
                var membership = Data.Membership(customer.Customer.Id);
                switch (call.Query("do"))
                {
                    case "pause":
                        return Pause(customer, membership).Success
                            ? Page("Membership paused", "Your pause is scheduled.", ("subscriptions/mobile/pauseplanactioncomplete", "Done"))
                            : Page("Unable to pause", "Your membership can't be paused now.", ($"subscriptions/mobile?mode=Cancel&{Auth(call, customer)}", "Back"));
                    case "switch":
                        return ChangePlan(customer, membership, (PlanType)QueryInt(call, "plan")).Success
                            ? Page("Plan switched", membership.LastPlanChange.ChangePlanConfirmationText, ("subscriptions/mobile/changeplanactioncomplete", "Done"))
                            : Page("Unable to switch", "Your plan can't be switched now.", ($"subscriptions/mobile?mode=Cancel&{Auth(call, customer)}", "Back"));
                    case "cancel":
                        return Cancel(customer, membership)
                            ? Page("Membership cancelled", $"Your benefits last until {Day(customer.Status.NextBillingDate)}.", ("subscriptions/mobile/actioncomplete", "Done"))
                            : Page("Nothing to cancel", "There is no membership to cancel.", ("subscriptions/mobile/actionstopped", "Back"));
                    default:
                        return Reply.NotFound();
                }
            });

            Get("subscriptions/mobile/payment", call =>
            {
                var customer = WebCustomer(call);
                if (customer == null)
                    return SignInPage();
                var membership = Data.Membership(customer.Customer.Id);
                var index = QueryInt(call, "card");
                if (membership.Card == null || index < 0 || index >= membership.Wallet.Count)
                    return Reply.NotFound();
                var card = membership.Wallet[index];
                if (card.IsExpired)
                    return EditPaymentPage(call, customer, $"{card.Type} ending {card.LastFour} has expired");
                membership.Wallet[index] = membership.Card;
                membership.Card = card;
                // A failed payment is collected again on the new card.
                customer.Status.PaymentStatus = PaymentStatus.Valid;
                customer.Status.PaymentErrorDesc = null;
                return Page("Payment updated", $"Your membership is billed to {card.Type} ending {card.LastFour}.", ("subscriptions/mobile/actioncomplete", "Done"));
            });

            foreach (var end in new[] { "actioncomplete", "actionstopped", "changeplanactioncomplete", "pauseplanactioncomplete" })
                Get("subscriptions/mobile/" + end, call => Page("Done", ""));
        }

        private const string SignInAddress = "membership/signin?returnurl=/subscriptions/mobile";

        /// <summary>
        /// The site knows the customer by the id and token the app adds to the address.
        /// </summary>
        private SeedCustomer WebCustomer(Call call)
        {
            var customer = Tokens.Customer(Data, call.Query("token"));
            return customer != null && customer.Customer.Id.ToString(CultureInfo.InvariantCulture) == call.Query("customer_id") ? customer : null;
        }

        private static int QueryInt(Call call, string name) => int.TryParse(call.Query(name), out var value) ? value : -1;

        private static string Auth(Call call, SeedCustomer customer) =>
            $"customer_id={customer.Customer.Id}&token={Uri.EscapeDataString(call.Query("token"))}";

        private Reply SignInPage() => Page("Sign in", "Sign in to manage your membership.", (SignInAddress, "Sign in"));

        private Reply SignUpPage(Call call, SeedCustomer customer)
        {
            if (customer != null && customer.Status.HasSubscriptionMembership)
                return Page("Movie Club", "This account already has a membership.");
            var links = Data.MembershipPlans.Select(p => (
                $"subscriptions/mobile/checkout?plan={(int)p.PlanType}" + (customer == null ? "" : "&" + Auth(call, customer)),
                $"Join {p.PlanName} - {p.Price.ToString("C", Us)} {p.PriceLabel}")).ToList();
            if (customer == null)
                links.Add((SignInAddress, "Already a Movie Rewards member? Sign in"));
            return Page("Join Movie Club", "Choose your plan.", links.ToArray());
        }

        private Reply CancelPage(Call call, SeedCustomer customer)
        {
            var membership = Data.Membership(customer.Customer.Id);
            var links = new List<(string, string)>();
            if (CanChange(customer, membership) && !customer.Status.HasPendingPause)
                links.Add(($"subscriptions/mobile/cancel?do=pause&{Auth(call, customer)}", $"Pause for {Data.PauseMonths} months instead"));
            if (CanChange(customer, membership))
                links.AddRange(Data.MembershipPlans.Where(p => p.PlanType != (membership.PendingPlanType ?? membership.PlanType))
                    .Select(p => ($"subscriptions/mobile/cancel?do=switch&plan={(int)p.PlanType}&{Auth(call, customer)}", $"Switch to {p.PlanName} instead")));
            links.Add(($"subscriptions/mobile/cancel?do=cancel&{Auth(call, customer)}", "Cancel my membership"));
            links.Add(("subscriptions/mobile/actionstopped", "Keep my membership"));
            return Page("Cancel Movie Club", $"Your benefits last until {Day(customer.Status.NextBillingDate)}.", links.ToArray());
        }

        private Reply EditPaymentPage(Call call, SeedCustomer customer, string error)
        {
            var membership = Data.Membership(customer.Customer.Id);
            if (membership.Card == null)
                return Page("Payment", "There is no membership on this account.", ("subscriptions/mobile/actionstopped", "Back"));
            var links = membership.Wallet.Select((card, i) => ($"subscriptions/mobile/payment?card={i}&{Auth(call, customer)}", $"Use {card.Type} ending {card.LastFour}")).ToList();
            links.Add(("subscriptions/mobile/actionstopped", $"Keep {membership.Card.Type} ending {membership.Card.LastFour}"));
            if (error != null)
                links.Insert(0, ($"subscriptions/mobile?mode=EditPayment&{Auth(call, customer)}", $"{error} - choose another card"));
            return Page("Payment Method", $"Your membership is billed to {membership.Card.Type} ending {membership.Card.LastFour}.", links.ToArray());
        }

        /// <summary>
        /// A plain page; links are relative to the site's root.
        /// </summary>
        private Reply Page(string title, string text, params (string Href, string Text)[] links) => Reply.Html(
            $"<html><head><title>{WebUtility.HtmlEncode(title)}</title></head><body><h1>{WebUtility.HtmlEncode(title)}</h1><p>{WebUtility.HtmlEncode(text)}</p>"
            + string.Concat(links.Select(l => $"<p><a href=\"{WebUtility.HtmlEncode(Data.BaseUrl + "/" + l.Href)}\">{WebUtility.HtmlEncode(l.Text)}</a></p>"))
            + "</body></html>");

        #endregion
    }
}
