/*
 * Shows the result of a membership change, such as a reactivation or an upgrade, using
 * confirmation data that the previous screen passes in as JSON. Prepare deserializes that JSON
 * into the Confirmation property and stores the action, and from these the headline, benefits and
 * credits texts are derived. Setting Confirmation raises change for itself and for the two
 * descriptions drawn from it, so those labels refresh together. The Okay command simply closes the
 * screen.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Framework.Enums.Subscriptions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Autofac;
using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class SubscriptionsChangeMembershipConfirmationViewModel : SubscriptionsBaseViewModel, ITalvabexViewModel<SubscriptionsChangeMembershipConfirmationViewModel.Parameters>
    {
        public class Parameters
        {
            /// <summary>
            /// Serialized ChangeMembershipConfirmation data; a null, empty or whitespace value is
            /// skipped in Prepare.
            /// </summary>
            public string ConfirmationJson { get; set; }
            public Framework.Enums.Subscriptions.Action Action { get; set; }
        }

        private ChangeMembershipConfirmation _confirmation;
        public ChangeMembershipConfirmation Confirmation 
        {
            get => _confirmation;
            // The two descriptions read their text from Confirmation, so they get change notices
            // whenever it is replaced.
            set
            {
                _confirmation = value;
                RaisePropertyChanged(nameof(Confirmation));
                RaisePropertyChanged(nameof(BenefitsDescription));
                RaisePropertyChanged(nameof(CreditsDescription));
            }
        }

        /// <summary>
        /// A plain property with no change notice, so ActionText and WelcomeDescription show the
        /// value present when the view first reads them.
        /// </summary>
        public Framework.Enums.Subscriptions.Action Action { get; set; }

        public string ActionText
        {
            get
            {
                string ret;

                // Reactivate yields "reactivated" and ChangePlanUpgrade yields "upgraded"; any
                // other action, including Pause, falls through to "changed".
                switch (Action)
                {
                    case Framework.Enums.Subscriptions.Action.Reactivate:
                        ret = "reactivated";
                        break;
                    case Framework.Enums.Subscriptions.Action.ChangePlanUpgrade:
                        ret = "upgraded";
                        break;
                    default:
                        ret = "changed";
                        break;
                }
                return ret;
            }
        }

        public string WelcomeTitle => $"Welcome back to {CustomerProgramDisplayName}!";

        /// <summary>
        /// With an upgrade this reads "Your &lt;display name&gt; membership has been upgraded."
        /// </summary>
        public string WelcomeDescription => $"Your {CustomerProgramDisplayName} membership has been {ActionText}.";

        public string BackToSubscriptionsCaption => $"Okay";

        public string BenefitsTitle => $"Your {CustomerProgramDisplayName} Benefits";

        public string BenefitsDescription
        {
            get
            {
                // Before any confirmation is set, or when the JSON was blank, the label shows an
                // empty string.
                if (Confirmation != null)
                    return Confirmation.BenefitsText;
                return string.Empty;
            }
        }

        public string CreditsTitle => "Your Credits";

        public string CreditsDescription
        {
            get
            {
                if (Confirmation != null)
                    return Confirmation.CreditsText;
                return string.Empty;
            }
        }

        public SubscriptionsChangeMembershipConfirmationViewModel(ILifetimeScope scope) : base(scope)
        {
            BackToSubscriptionsMain = SetupCommand(BackToSubscriptionsMainHandler);
            this.Title = CustomerProgramDisplayName;
            // Turns on the automatic page-view tracking the base class offers.
            AutoTrackTealiumPageView = true;
        }

        /// <summary>
        /// parameters must not be null, since its members are read directly.
        /// </summary>
        public void Prepare(SubscriptionsChangeMembershipConfirmationViewModel.Parameters parameters)
        {
            if (!string.IsNullOrWhiteSpace(parameters.ConfirmationJson))
            {
                // Assigning through the property rather than the field raises the notices for
                // Confirmation and its two descriptions.
                Confirmation = JsonConvert.DeserializeObject<ChangeMembershipConfirmation>(parameters.ConfirmationJson);
            }
            Action = parameters.Action;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Records the screen under the SubscriptionsReactConfirm name, whichever action
            // brought the member here.
            Analytics.MeasureScreen(AnalyticsScreenNames.SubscriptionsReactConfirm);
        }

        public ICommand BackToSubscriptionsMain { get; protected set; }

        private void BackToSubscriptionsMainHandler()
        {
            // Closes only this confirmation screen.
            Close();
        }
    }
}
