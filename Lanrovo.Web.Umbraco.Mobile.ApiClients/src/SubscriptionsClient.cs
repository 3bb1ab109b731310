/*
 * Calls subscription and membership endpoints for a customer through the authenticated client. The
 * constructor sets the service path prefix, takes the caching flag from the shared cacheability
 * callback and turns on CompareAccountLastChanged. Each method then passes a verb and a path built
 * from its arguments to the inherited InvokeMethodAsync. It returns that task without awaiting it.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Lanrovo.Framework.Enums.Subscriptions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Web.Umbraco.Mobile.ApiClients
{
    public class SubscriptionsClient : AuthenticatedServiceClient
    {
        public SubscriptionsClient()
        {
            ServiceUrl = "Base/Subscriptions/";
            // The callback is invoked with the literal class name "SubscriptionsClient". Calling
            // Invoke on a null delegate throws NullReferenceException, so the callback must be
            // assigned before any instance is created.
            this.UseCaching = HttpServiceClient.CheckCacheabilityHandler.Invoke(nameof(SubscriptionsClient));
            CompareAccountLastChanged = true;
        }

        public Task<BaseResponse<SubscriptionsMainV3>> SubscriptionsMainV3(int customerId)
        {
            return InvokeMethodAsync<SubscriptionsMainV3>(ServiceMethod.GET, $"SubscriptionsMainV3/{customerId}");
        }

        public Task<BaseResponse<ManageMembershipInfo>> GetManageMembershipInfo(int customerId)
        {
            return InvokeMethodAsync<ManageMembershipInfo>(ServiceMethod.GET, $"GetManageMembershipInfo/{customerId}");
        }
        
        public Task<BaseResponse<SubscriptionConfirmation>> SubscriptionsConfirmation(long confirmationId)
        {
            return InvokeMethodAsync<SubscriptionConfirmation>(ServiceMethod.GET, $"SubscriptionsConfirmation/{confirmationId}");
        }

        public Task<BaseResponse<CustomerAccountStatus>> SubscriptionStatusV2(int customerId)
        {
            return InvokeMethodAsync<CustomerAccountStatus>(ServiceMethod.GET, $"SubscriptionsCustomerStatusV2/{customerId}");
        }

        public Task<BaseResponse<ChangeMembershipConfirmation>> ChangeMembership(int customerId, Action action)
        {
            // The action enum is sent as its numeric value, so customer 42 with an action whose
            // value is 2 gives "ChangeMembership/42/2".
            return InvokeMethodAsync<ChangeMembershipConfirmation>(ServiceMethod.POST, $"ChangeMembership/{customerId}/{(int) action}");
        }

        public Task<BaseResponse<ChangePlanConfirmation>> ChangePlanConfirmation(int customerId)
        {
            return InvokeMethodAsync<ChangePlanConfirmation>(ServiceMethod.GET, $"ChangePlanConfirmation/{customerId}");
        }

        public Task<BaseResponse<CreditsHistory>> GetCreditsHistory(int customerId, int skip = 0, int take = 20, bool orderDescending = true)
        {
            // With the defaults the path is "GetCreditsHistory/42/0/20/True". The bool is written
            // by its default ToString as "True" or "False".
            return InvokeMethodAsync<CreditsHistory>(ServiceMethod.GET, $"GetCreditsHistory/{customerId}/{skip}/{take}/{orderDescending}");
        }

        public Task<BaseResponse<ChangeMembershipConfirmation>> GetMcPauseConfirmation(int customerId)
        {
            return InvokeMethodAsync<ChangeMembershipConfirmation>(ServiceMethod.GET, $"GetMcPauseConfirmation/{customerId}");
        }

        public Task<BaseResponse<CustomerSubscriptionPlans>> GetSubscriptionPlans(int customerId)
        {
            return InvokeMethodAsync<CustomerSubscriptionPlans>(ServiceMethod.GET, $"GetSubscriptionPlans/{customerId}");
        }

        public Task<BaseResponse<ChangePlanConfirmation>> ChangePlan(int customerId, int planType)
        {
            return InvokeMethodAsync<ChangePlanConfirmation>(ServiceMethod.GET, $"ChangePlan/{customerId}/{planType}");
        }
    }
}
