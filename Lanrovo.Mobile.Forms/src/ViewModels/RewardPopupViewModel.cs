/*
 * Holds a reward for a popup; the constructor strips leading carriage returns and line feeds from
 * the description, modifying the passed object itself, before storing it.
 */
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class RewardPopupViewModel : TalvabexViewModel
    {
        public LoyaltyCustomerRewardMini Reward { get; protected set; }

        public RewardPopupViewModel(ILifetimeScope scope, LoyaltyCustomerRewardMini reward) : base(scope)
        {
            if (reward.Description != null)
            {
                reward.Description = reward.Description.TrimStart('\r', '\n');
            }
            Reward = reward;
        }
    }
}
