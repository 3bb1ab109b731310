/*
 * Posts the three Facebook event requests to one activities endpoint through the inherited
 * InvokeMethodAsync. Every call uses POST with an empty path, so the address built in the
 * constructor is the whole target.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using System;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Services.Facebook.Requests;
using Lanrovo.Mobile.Forms.Services.Facebook.Responses;

namespace Lanrovo.Mobile.Forms.Services.Facebook
{
    public class FacebookServiceClient : TalvabexThirdPartyServiceClient
    {
        /// <summary>
        /// Field initializers run before the constructor body, so AppId is already set when
        /// ServiceAddress is built from it.
        /// </summary>
        private string AppId = MobileApp.Instance.AppEnvironment.FacebookAppId;

        public FacebookServiceClient()
        {
            APIKeyValue = MobileApp.Instance.AppEnvironment.FacebookKey;
            // The key is appended after the question mark exactly as stored, so a graph URL G and
            // app id A give G/A/activities?key.
            ServiceAddress = $"{MobileApp.Instance.Settings.FacebookGraphUrl}/{AppId}/activities?{APIKeyValue}";
        }

        public async Task<ActivateAppResponse> ActivateAppAsync(ActivateAppRequest request)
        {
            return await InvokeMethodAsync<ActivateAppResponse>(ServiceMethod.POST, string.Empty, request);
        }

        public async Task<MovieViewedResponse> MovieViewedAsync(MovieViewedRequest request)
        {
            return await InvokeMethodAsync<MovieViewedResponse>(ServiceMethod.POST, string.Empty, request);
        }

        public async Task<PurchaseCompletedResponse> PurchaseCompletedAsync(PurchaseCompletedRequest request)
        {
            return await InvokeMethodAsync<PurchaseCompletedResponse>(ServiceMethod.POST, string.Empty, request);
        }
    }
}
