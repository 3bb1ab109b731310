/*
 * Shows how to unlock a loyalty reward. Prepare deserializes the reward JSON, keeps InvokedFrom,
 * and titles the screen with the reward's name, falling back to "Reward". Initialize records the
 * analytics screen after the base initialization.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Converters;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyUnlockDirectionsViewModel : LoyaltyCustomerRewardBaseViewModel<LoyaltyUnlockDirectionsViewModel.Parameters>
    {
        public class Parameters
        {
            public string Reward { get; set; }
            public string InvokedFrom { get; set; }
        }

        public bool ShowUnlockProgress
        {
            get
            {
                // True only when the reward has at least one progress step. A null reward or a
                // null step list makes the lifted comparison with null, which evaluates to false.
                return CustomerReward?.ProgressSteps?.Count > 0;
            }
        }

        public LoyaltyUnlockDirectionsViewModel(ILifetimeScope scope) : base(scope)
        {
            AutoTrackTealiumPageView = true;
        }

        public override void Prepare(Parameters parameter)
        {
            if (parameter != null)
            {
                CustomerReward = JsonConvert.DeserializeObject<LoyaltyCustomerReward>(parameter.Reward);
                InvokedFrom = parameter.InvokedFrom;
            }

            Title = CustomerReward?.Name ?? "Reward";
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.LoyaltyRewardUnlockDirections);
        }
    }
}
