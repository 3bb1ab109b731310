/*
 * Shows the result of a plan change. Prepare deserializes the JSON confirmation passed in by the
 * caller into a ChangePlanConfirmation. It then copies that object's header and text into
 * properties the view can bind to. The only command closes the screen.
 */
using Autofac;
using System.ComponentModel;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Views;
using Newtonsoft.Json;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Prepare here implements ITalvabexViewModel&lt;Parameters&gt; directly and is not an override
    /// of a base method.
    /// </summary>
    public class SubscriptionChangePlanConfirmationViewModel : SubscriptionsBaseViewModel, ITalvabexViewModel<SubscriptionChangePlanConfirmationViewModel.Parameters>, INotifyPropertyChanged
    {
        private ChangePlanConfirmation _confirmation;

        /// <summary>
        /// Fixed call-to-action label, exposed read-only through CTA_Text without change
        /// notification.
        /// </summary>
        private string _ctaText = "View Movie Rewards";

        public ChangePlanConfirmation Confirmation
        {
            get => _confirmation;
            set
            {
                // Unlike the SetProperty-based properties below, this setter raises a change even
                // when the same value is assigned again.
                _confirmation = value;
                RaisePropertyChanged(nameof(Confirmation));
            }
        }

        private string _changeHeader;
        public string ChangeHeader
        {
            get => _changeHeader;
            private set => SetProperty(ref _changeHeader, value);
        }

        private string _changeDescription;
        public string ChangeDescription
        {
            get => _changeDescription;
            private set => SetProperty(ref _changeDescription, value);
        }
        public string CTA_Text => _ctaText;

        public SubscriptionChangePlanConfirmationViewModel(ILifetimeScope scope) : base(scope)
        {
            BackToSubscriptionsMain = SetupCommand(BackToSubscriptionsMainHandler);
            Title = "Confirmation";
        }

        public void Prepare(Parameters parameters)
        {
            // Blank or whitespace JSON leaves Confirmation, ChangeHeader and ChangeDescription at
            // null; a null parameters object throws.
            if (!string.IsNullOrWhiteSpace(parameters.ConfirmationJson))
            {
                Confirmation = JsonConvert.DeserializeObject<ChangePlanConfirmation>(parameters.ConfirmationJson);
                // Header and description are copied once here and do not follow later assignments
                // to Confirmation.
                ChangeHeader = Confirmation.ChangePlanConfirmationHeader;
                ChangeDescription = Confirmation.ChangePlanConfirmationText;
            }
        }

        public class Parameters
        {
            public string ConfirmationJson { get; set; }
        }

        public ICommand BackToSubscriptionsMain { get; protected set; }
        /// <summary>
        /// The result of Close is not awaited.
        /// </summary>
        private void BackToSubscriptionsMainHandler()
        {
            Close();
        }
    }
}
