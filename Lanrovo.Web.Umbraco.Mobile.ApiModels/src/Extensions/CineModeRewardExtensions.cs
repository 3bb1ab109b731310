/*
 * Orders rewards for display: unexpired ones first by soonest expiry, then expired ones by most
 * recent expiry.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels.Extensions
{
    public static class CineModeRewardExtensions
    {
        public static IList<CineModeReward> SortForDisplay(this IList<CineModeReward> cineModeRewards)
        {
            // An empty list comes back as the same instance, not a copy.
            if (cineModeRewards.Count <= 0) return cineModeRewards;

            var expired = cineModeRewards
                .Where(reward => reward.IsExpired)
                .OrderByDescending(expiredReward => expiredReward.ExpirationDate)
                .ToList();

            var available = cineModeRewards
                .Except(expired)
                .OrderBy(availableReward => availableReward.ExpirationDate);

            // Example: expiry in 5 days, in 1 day, 10 days ago and 30 days ago gives 1, 5, then 10
            // ago, 30 ago.
            return available.Concat(expired).ToList();
        }
    }
}
