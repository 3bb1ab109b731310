/*
 * Web view screen for a hosted reward, whose page address comes from the reward's LinkUrl. Prepare
 * deserializes the reward from its JSON parameter, keeps the invoked-from label and stores the
 * URL. WebViewUrl then hands that URL to the base web view.
 */
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyHostedRewardWebviewViewModel : TalvabexWebViewModel<LoyaltyHostedRewardWebviewViewModel.Parameters>
    {
        private string _invokedFrom;

        public string HostedRewardUrl { get; protected set; }

        /// <summary>
        /// Hides the base member of the same name, using its own backing field set through
        /// SetProperty.
        /// </summary>
        public new string InvokedFrom
        {
            get { return _invokedFrom; }
            set { SetProperty(ref _invokedFrom, value); }
        }


        /// <summary>
        /// Setting through WebViewUrl notifies listeners of both the URL and the headers. Assigning
        /// HostedRewardUrl directly, as Prepare does, raises no change notification.
        /// </summary>
        public override string WebViewUrl
        {
            get { return HostedRewardUrl; }
            set
            {
                HostedRewardUrl = value;
                RaisePropertyChanged(nameof(WebViewUrl));
                RaisePropertyChanged(nameof(WebViewHttpHeaders));
            }
        }

        private LoyaltyCustomerReward _customerReward;

        public LoyaltyCustomerReward CustomerReward
        {
            get { return _customerReward; }
            protected set
            {
                _customerReward = value;
                RaisePropertyChanged(nameof(CustomerReward));
            }
        }
        
        public LoyaltyHostedRewardWebviewViewModel(ILifetimeScope scope) : base(scope)
        {
        }

        public override void Prepare(Parameters parameters)
        {
            if (parameters != null)
            {
                CustomerReward = JsonConvert.DeserializeObject<LoyaltyCustomerReward>(parameters.CustomerReward);
                InvokedFrom = parameters.InvokedFrom;
                // AddUserInfo returns the link as given, so the page loaded is the reward's
                // LinkUrl.
                HostedRewardUrl = AddUserInfo(CustomerReward.LinkUrl);
            }

            // Title falls back to "Reward" when the reward or its name is missing.
            Title = CustomerReward?.Name ?? "Reward";
        }

        private string AddUserInfo(string linkUrl)
        {
            return linkUrl;
        }

        public class Parameters
        {
            public string CustomerReward { get; set; }
            public string InvokedFrom { get; set; }
        }
    }
}
