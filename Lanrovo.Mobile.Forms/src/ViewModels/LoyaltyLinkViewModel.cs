/*
 * Shows a single loyalty reward that arrives as a JSON string, using the reward's name as the
 * screen title. When initialized, it runs the base setup, records an analytics screen view and
 * then loads share points.
 */
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Newtonsoft.Json;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyLinkViewModel : LoyaltyConfirmViewModel, ITalvabexViewModel<LoyaltyLinkViewModel.Parameters>
    {
        public class Parameters
        {
            public string Reward { get; set; }
            public string InvokedFrom { get; set; }
        }

        public LoyaltyLinkViewModel(ILifetimeScope scope) : base(scope)
        {
            AutoTrackTealiumPageView = true;
        }

        public void Prepare(Parameters parameters)
        {
            // A null parameters object leaves any earlier CustomerReward and InvokedFrom
            // unchanged.
            if (parameters != null)
            {
                CustomerReward = JsonConvert.DeserializeObject<LoyaltyCustomerReward>(parameters.Reward);

                InvokedFrom = parameters.InvokedFrom;
            }

            // Falls back to "Reward" when there is no reward or its Name is null.
            Title = CustomerReward?.Name ?? "Reward";
        }

        public override async Task Initialize()
        {
            // Base initialization finishes before the screen is measured and share points are
            // fetched.
            await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.LoyaltyLink);

            await GetSharePoints();
        }
    }
}
