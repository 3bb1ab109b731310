/*
 * Shows one loyalty reward on top of the loyalty confirm screen's behaviour. Prepare turns the
 * reward's JSON text into a reward object, keeps the caller's InvokedFrom value and sets the page
 * title. Initialize then runs the base setup, records a screen view and calls GetSharePoints.
 */
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyExternalLinkViewModel : LoyaltyConfirmViewModel, ITalvabexViewModel<LoyaltyExternalLinkViewModel.Parameters>, ICloseOnSignOut
    {
        public LoyaltyExternalLinkViewModel(ILifetimeScope scope) : base(scope)
        {
        }

        public void Prepare(Parameters parameters)
        {
            if (parameters != null)
            {
                // JsonConvert throws on malformed JSON in Reward.
                CustomerReward = JsonConvert.DeserializeObject<Lanrovo.Web.Umbraco.Mobile.ApiModels.LoyaltyCustomerReward>(
                    parameters.Reward);
                InvokedFrom = parameters.InvokedFrom;
            }

            // Falls back to "Reward" when no reward is set or the reward has no name.
            Title = CustomerReward?.Name ?? "Reward";
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.LoyaltyExternalLink);

            await GetSharePoints();
        }

        public class Parameters
        {
            public string Reward { get; set; }
            public string InvokedFrom { get; set; }
        }
    }
}
