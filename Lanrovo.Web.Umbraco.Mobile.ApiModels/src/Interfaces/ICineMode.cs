/*
 * Declares cine mode operations for a mobile identity: listing rewards, creating one from a
 * campaign, and recording a timed session that can earn points.
 */
using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels.Interfaces
{
    public interface ICineMode
    {
        BaseResponse<List<CineModeReward>> Rewards(MobileIdentifier mobileId);
        BaseResponse<CineModeReward> CreateRewardFromCampaignId(MobileIdentifier mobileId, int campaignId, DateTime dateEarned);
        BaseResponse<CineModeRewards> RecordCineModeUsage(MobileIdentifier mobileId, DateTime cineModeStartTimeUtc, int minutes);
    }
}
