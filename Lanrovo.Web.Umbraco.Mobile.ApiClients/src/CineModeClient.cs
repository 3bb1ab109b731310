using Lanrovo.Web.Umbraco.Mobile.ApiClients.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lanrovo.Web.Umbraco.Mobile.ApiClients
{
    /// <summary>
    /// Web API client for CineMode service endpoints.
    /// </summary>
    public class CineModeClient : HttpServiceClient
    {
        /// <summary>
        /// Create a new CineModeClient.
        /// </summary>
        public CineModeClient()
        {
            // Each method's relative route, such as "Rewards/", is appended to this base path.
            // Keep the trailing slash.
            ServiceUrl = "Base/CineMode/";
        }

        /// <summary>
        /// Call method to retrieve all user rewards for all CineMode apps
        /// </summary>
        /// <param name="mobileId">The mobile ID/size/ad ID/UDID of the device requesting info</param>
        /// <returns>Request response with results</returns>
        public Task<BaseResponse<List<CineModeReward>>> RewardsAsync(MobileIdentifier mobileId)
        {
            // All CineMode calls are POSTs that carry the device identifier as the request body
            // rather than in the URL.
            return InvokeMethodAsync<List<CineModeReward>>(
                ServiceMethod.POST,
                "Rewards/",
                mobileId, true);
        }

        /// <summary>
        /// Call method to create a cinemode reward based on a campaign ID
        /// </summary>
        /// <param name="mobileId">The mobile ID/size/ad ID/UDID of the device requesting info</param>
        /// <param name="campaignId">The Umbraco campaign ID the user qualified for</param>
        /// <param name="dateEarned">The UTC date the user qualified for the reward</param>
        /// <returns>Request response with results</returns>
        public Task<BaseResponse<CineModeReward>> CreateRewardFromCampaignIdAsync(MobileIdentifier mobileId, int campaignId, DateTime dateEarned)
        {
            // The campaign ID and date are path segments in a fixed order: campaign, then date.
            // The date should already be UTC, since nothing here converts it.
            return InvokeMethodAsync<CineModeReward>(
                ServiceMethod.POST,
                "CreateRewardFromCampaignId/" +
                campaignId.ToString() + "/" +
                dateEarned.ToUrlString(),
                mobileId, true);
        }


        /// <summary>
        /// Call method to record CineMode usage
        /// </summary>
        /// <param name="mobileId">The mobile ID/size/ad ID/UDID of the device requesting info</param>
        /// <param name="cineModeStartTimeUtc">The UTC time when CineMode actually started</param>
        /// <param name="minutes">The number of CineMode minutes experienced in this session</param>
        /// <returns>Request response with results</returns>
        public Task<BaseResponse<List<CineModeReward>>> RecordCineModeUsageAsync(MobileIdentifier mobileId, DateTime cineModeStartTimeUtc, int minutes)
        {
            // The start time and minutes go in the URL path, start time first. The server route
            // depends on that order. Minutes are sent as given, so zero or negative values reach
            // the service unchecked.
            return InvokeMethodAsync<List<CineModeReward>>(
                ServiceMethod.POST,
                "RecordCineModeUsage/" +
                cineModeStartTimeUtc.ToUrlString() + "/" + minutes.ToString(),
                mobileId, true);
        }

        /// <summary>
        /// Call method to record CineMode usage
        /// </summary>
        /// <param name="mobileId">The mobile ID/size/ad ID/UDID of the device requesting info</param>
        /// <param name="cineModeStartTimeUtc">The UTC time when CineMode actually started</param>
        /// <param name="minutes">The number of CineMode minutes experienced in this session</param>
        /// <returns>Request response with results</returns>
        public Task<BaseResponse<CineModeRewards>> RecordCineModeUsagev2Async(MobileIdentifier mobileId, DateTime cineModeStartTimeUtc, int minutes)
        {
            // Same route shape as RecordCineModeUsage, but the v2 endpoint is read as a single
            // CineModeRewards object rather than a list. Swapping the path or the type parameter
            // without the other would mismatch the response.
            return InvokeMethodAsync<CineModeRewards>(
                ServiceMethod.POST,
                "RecordCineModeUsagev2/" +
                cineModeStartTimeUtc.ToUrlString() + "/" + minutes.ToString(),
                mobileId, true);
        }
    }
}
