/*
 * Wraps the Iterable REST API for the app. Each public method maps one request object to one
 * relative API path, passes it to the inherited InvokeMethodAsync, and awaits and returns the
 * typed response unchanged. The constructor copies the API base address and key from the app's
 * current settings and environment into inherited client fields, then sets default headers. Ten
 * calls POST their request as the body; GetMessagesAsync instead issues a GET with its arguments
 * in the query string and no body.
 */
using System;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Services.Iterable.Requests;
using Lanrovo.Mobile.Forms.Services.Iterable.Responses;

namespace Lanrovo.Mobile.Forms.Services.Iterable
{
    #region Public class IterableServiceClient

    public class IterableServiceClient : TalvabexThirdPartyServiceClient
    {
        public IterableServiceClient()
        {
            // NOTE: This must be in the ctor so the value is updated at runtime. 
            this.ServiceAddress = MobileApp.Instance.Settings.IterableApiUrl;
            // The key travels under the name API_Key, and its value comes from AppEnvironment
            // rather than from Settings as the address does.
            this.APIKeyName = "API_Key";
            this.APIKeyValue = MobileApp.Instance.AppEnvironment.IterableKey;
            // Runs only after the address and key fields are assigned, so any default header built
            // from them carries this instance's values.
            SetDefaultRequestHeaders();
        }

        #region Public class IterableServiceClient methods

        public async Task<RegisterDeviceResponse>
               RegisterDeviceAsync(RegisterDeviceRequest request)
        {
            // Relative path with no host or leading slash; every method here follows this form.
            string apiPath = "api/users/registerDeviceToken";

            // The request object goes out as the POST body, and nothing here catches, so failures
            // surface from InvokeMethodAsync to the caller.
            var apiResponse =
                await InvokeMethodAsync<RegisterDeviceResponse>(
                    ServiceMethod.POST,
                    apiPath,
                    request);

            return apiResponse;
        }

        public async Task<TrackEventResponse>
               TrackEventAsync(TrackEventRequest request)
        {
            string apiPath = "api/events/track";

            var apiResponse =
                await InvokeMethodAsync<TrackEventResponse>(
                    ServiceMethod.POST,
                    apiPath,
                    request);

            return apiResponse;
        }

        public async Task<TrackPushOpenResponse>
                TrackPushOpenAsync(TrackPushOpenRequest request)
        {
            string apiPath = "api/events/trackPushOpen";

            var apiResponse =
                await InvokeMethodAsync<TrackPushOpenResponse>(
                    ServiceMethod.POST,
                    apiPath,
                    request);

            return apiResponse;
        }

        public async Task<UpdateUserResponse>
                UpdateUserAsync(UpdateUserRequest request)
        {
            string apiPath = "api/users/update";

            var apiResponse =
                await InvokeMethodAsync<UpdateUserResponse>(
                    ServiceMethod.POST,
                    apiPath,
                    request);

            return apiResponse;
        }

        public async Task<UpdateEmailResponse>
                UpdateEmailAsync(UpdateEmailRequest request)
        {
            string apiPath = "api/users/updateEmail";

            var apiResponse =
                await InvokeMethodAsync<UpdateEmailResponse>(
                    ServiceMethod.POST,
                    apiPath,
                    request);

            return apiResponse;
        }

        public async Task<DisableDeviceResponse>
                DisableDeviceAsync(DisableDeviceRequest request)
        {
            string apiPath = "api/users/disableDevice";

            var apiResponse =
                await InvokeMethodAsync<DisableDeviceResponse>(
                    ServiceMethod.POST,
                    apiPath,
                    request);

            return apiResponse;
        }

        public async Task<GetMessagesResponse>
                GetMessagesAsync(GetMessagesRequest request)
        {
            // Only UserId and Count are read, and the request object itself is never sent.
            string userId = request.UserId;
            var    count  = request.Count;

            // Both values are interpolated as they stand; for example, UserId u1 and Count 5 give
            // api/inApp/getMessages?userId=u1&count=5.
            string apiPath = $"api/inApp/getMessages?userId={userId}&count={count}";

            // A GET carries no body, so null is passed where the other methods pass their request.
            var apiResponse =
                await InvokeMethodAsync<GetMessagesResponse>(
                    ServiceMethod.GET,
                    apiPath,
                    null);

            return apiResponse;
        }

        /// <summary>
        /// Unlike the methods above, the four in-app calls from here down type their result as the
        /// base IterableApiResponse.
        /// </summary>
        public async Task<IterableApiResponse>
                TrackInAppMessageOpen(TrackInAppMessageOpenRequest request)
        {
            string apiPath = "api/events/trackInAppOpen";

            var apiResponse =
                await InvokeMethodAsync<IterableApiResponse>(
                    ServiceMethod.POST,
                    apiPath,
                    request);

            return apiResponse;
        }

        public async Task<IterableApiResponse>
                TrackInAppMessageClick(TrackInAppMessageClickRequest request)
        {
            // Same POST shape as the open call, differing only in path and request type.
            string apiPath = "api/events/trackInAppClick";

            var apiResponse =
                await InvokeMethodAsync<IterableApiResponse>(
                    ServiceMethod.POST,
                    apiPath,
                    request);

            return apiResponse;
        }

        public async Task<IterableApiResponse>
                TrackInAppMessageClose(TrackInAppMessageCloseRequest request)
        {
            // Records a close of an in-app message through the same POST shape.
            string apiPath = "api/events/trackInAppClose";

            var apiResponse =
                await InvokeMethodAsync<IterableApiResponse>(
                    ServiceMethod.POST,
                    apiPath,
                    request);

            return apiResponse;
        }

        public async Task<IterableApiResponse>
                InAppMessageConsume(InAppConsumeRequest request)
        {
            // Posts to the consume endpoint with the same base response type as the three tracking
            // calls above.
            string apiPath = "api/events/inAppConsume";

            var apiResponse =
                await InvokeMethodAsync<IterableApiResponse>(
                    ServiceMethod.POST,
                    apiPath,
                    request);

            return apiResponse;
        }

        #endregion Public class IterableServiceClient methods
    }

    #endregion Public class IterableServiceClient
}
