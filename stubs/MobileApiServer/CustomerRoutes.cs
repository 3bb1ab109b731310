// Part of the backend stand-in: signing in and the customer's session (Base/Customer/), the
// account summary and the membership status the app reads right after sign-in.
using System;
using System.Linq;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class BackendServer
    {
        private const int SignInAttemptsBeforeLock = 5;

        private void AddCustomerRoutes()
        {
            Post("Base/Customer/Customerv2", call =>
            {
                var credentials = call.BodyAs<Credentials>();
                var customer = Data.CustomerByEmail(credentials?.UserName);
                if (customer == null)
                    return Reply.Forbidden();
                if (customer.LockedUntil > DateTime.UtcNow)
                    return Reply.Forbidden(ErrorCodeType.AccountLocked, LockedMessage(customer));
                if (customer.Password != credentials.Password)
                {
                    if (++customer.FailedSignIns >= SignInAttemptsBeforeLock)
                    {
                        customer.LockedUntil = DateTime.UtcNow.AddMinutes(30);
                        return Reply.Forbidden(ErrorCodeType.AccountLocked, LockedMessage(customer));
                    }
                    return Reply.Forbidden();
                }
                customer.FailedSignIns = 0;
                var session = IssueToken(customer);
                CheckDevice(customer, session, call);
                return Reply.Ok(session);
            });

            Get("Base/Customer/AccountSummary/{id}/{platform}", call => call.ForCustomer("id", customer => Reply.Ok(new AccountSummary
            {
                CustomerId = customer.Customer.Id,
                LoyaltyPoints = customer.Points,
                RedeemedRewardsCount = Data.RewardsOf(customer).Redemptions.Count,
                CreditsCount = Data.RewardsOf(customer).Credits.OrderBy(c => c.TransactionDate).LastOrDefault()?.RunningBalance ?? 0,
                ExpirationMessages = customer.ExpirationMessages,
                TicketsCount = customer.Tickets.Count(t => !t.Refunded && t.StartTime > DateTime.Now)
            })));

            Get("Base/Subscriptions/SubscriptionsCustomerStatusV2/{id}", call => call.ForCustomer("id", customer =>
            {
                customer.Status.SubscriptionsTierProgressMessage = Data.TierProgressMessage(customer);
                return Reply.Ok(customer.Status);
            }));

            Put("Base/Customer/UpdateTermsPolicy/{id}", call => call.ForCustomer("id", customer =>
            {
                customer.Customer.TermsDateUpdated = DateTime.UtcNow;
                customer.Customer.PolicyDateUpdated = DateTime.UtcNow;
                customer.Customer.ProfileUpdateDate = DateTime.UtcNow;
                return Reply.Ok(TokenFor(customer, call));
            }));
        }

        private static string LockedMessage(SeedCustomer customer) =>
            $"Your account is locked for {Math.Ceiling((customer.LockedUntil - DateTime.UtcNow).TotalMinutes)} minutes after too many attempts to sign in.";

        /// <summary>
        /// A new session for the customer; the token is good for 30 days.
        /// </summary>
        private static CustomerTokenModel IssueToken(SeedCustomer customer)
        {
            var expires = DateTime.UtcNow.AddDays(30);
            return new CustomerTokenModel { Token = Tokens.Issue(customer.Customer.Id, expires), TokenExpireDate = expires, Customer = customer.Customer };
        }

        /// <summary>
        /// The session the request came with, carrying the customer as changed.
        /// </summary>
        private static CustomerTokenModel TokenFor(SeedCustomer customer, Call call) =>
            new CustomerTokenModel { Token = call.Context.Request.Headers["CMSTAG"], TokenExpireDate = DateTime.UtcNow.AddDays(30), Customer = customer.Customer };
    }
}
