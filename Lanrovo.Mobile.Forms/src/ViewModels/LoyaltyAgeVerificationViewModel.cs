/*
 * Builds the texts for the age-verification step of reward redemption from the inherited
 * CustomerReward and sets the page title. Both age texts are empty when the reward is not
 * age-restricted.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Views;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyAgeVerificationViewModel : LoyaltyRedeemViewModel
    {
        public LoyaltyAgeVerificationViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Age Verification";
        }

        public string AgeVerificationDescription
        {
            get { 
                if(CustomerReward.IsAgeRestricted)
                    return string.Format("This reward is restricted to members {0} years of age or older. Please confirm your age.", CustomerReward.MinimumAge);

                return string.Empty;
            }
        }

        public string CheckboxLabel
        {
            get
            {
                if (CustomerReward.IsAgeRestricted)
                    return string.Format("I'm {0} years of age or older.", CustomerReward.MinimumAge);

                return string.Empty;
            }
        }

        public string RedeemPointsPhrase
        {
            get
            {
                // Zero or negative points show "FREE"; for example, 500 required points gives
                // "Redeem for 500 Points".
                if (CustomerReward.RequiredPoints > 0)
                    return string.Format("Redeem for {0} Points", CustomerReward.RequiredPoints);

                return "FREE";
            }
        }
    }
}
