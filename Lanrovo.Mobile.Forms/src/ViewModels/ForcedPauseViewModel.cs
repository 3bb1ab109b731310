/*
 * Shows the subscription's courtesy message as styled HTML in a web view, with optional buttons
 * that hand off to the SubscriptionsMainViewModel it was given. The message text is read from that
 * view model once, in the constructor. LoadData wraps it in a page whose text and background
 * colours come from app resources, then publishes it through HtmlSource. LoadData runs at
 * construction only when autoLoad is set; otherwise the caller must invoke it. ContentOnly hides
 * both action buttons, and the Delay and Resume commands just execute the matching commands on the
 * main view model.
 */
using Autofac;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Extensions;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ForcedPauseViewModel : TalvabexViewModel
    {
        private string _htmlContent;
        private HtmlWebViewSource _htmlSource;

        public ForcedPauseViewModel(ILifetimeScope scope,
            SubscriptionsMainViewModel subscriptionsMainVM,
            bool contentOnly = false,
            bool autoLoad = false) :
            base(scope)
        {
            SubscriptionsMainVM = subscriptionsMainVM;
            // A null main view model leaves HtmlContent null, which the string concatenation in
            // LoadData turns into an empty body.
            HtmlContent = subscriptionsMainVM?.CourtesyActiveMessage;
            ContentOnly = contentOnly;
            LearnMoreCommand = SetupAsyncCommand(LearnMore);
            DelayBillingCommand = SetupCommand(DelayBilling);
            ResumeMembershipCommand = SetupCommand(ResumeMembership);

            if (autoLoad)
                LoadData();
        }
        
        public bool ContentOnly { get; set; }
        
        public string HtmlContent
        {
            get => _htmlContent;
            set
            {
                _htmlContent = value;
                RaisePropertyChanged(nameof(HtmlContent));
            }
        }
        public HtmlWebViewSource HtmlSource { get => _htmlSource;
            private set
            {
                _htmlSource = value;
                RaisePropertyChanged(nameof(HtmlSource));
            }
        }

        public SubscriptionsMainViewModel SubscriptionsMainVM { get; set; }

        /// <summary>
        /// Comparing with == true turns a null main view model into false, so the button is hidden
        /// rather than throwing.
        /// </summary>
        public bool ShowDelayBilling => !ContentOnly && SubscriptionsMainVM?.CanDelayBilling == true;
        public bool ShowResume => !ContentOnly && CanResume;

        public bool CanResume
        {
            get
            {
                // Both the account-level flag and the main view model's delay-period flag must
                // hold.
                return Account.Instance.CustomerAcctStatus.CanResume && SubscriptionsMainVM?.IsInDelayBillingPeriod == true;
            }
        }

        public void LoadData()
        {
            try
            {
                IsBusy = true;
                
                // IsInitialized is cleared while the page is rebuilt. If building it throws, the
                // flag stays false, because the catch only logs.
                IsInitialized = false;
                
                var textColor = App.Current.NamedResources.bodyTextColor.GetHexValueNoAlpha();
                var bgColor = App.Current.NamedResources.cardBackgroundColor.GetHexValueNoAlpha();
                
                // The colours go into a body style rule, and the viewport meta fixes the scale to
                // the device width. HtmlContent is inserted as raw markup inside the body.
                var html = "<style>body{" +
                           $"color:{textColor}; font-family: 'Roboto', '-apple-system','HelveticaNeue', 'sans-serif';  background-color:{bgColor}" +
                           "}</style>" +
                           "<meta name='viewport' content='width=device-width,initial-scale=1,maximum-scale=1'/><body>" + HtmlContent + "</body>";
                
                HtmlSource = new HtmlWebViewSource()
                {
                    Html = html
                };
                
                IsInitialized = true;
            }
            catch (Exception exc)
            {
                MobileApp.Instance.LogException(exc);
            }
            finally
            {
                IsBusy = false;
            }
        }

        public ICommand LearnMoreCommand { get; }

        async Task LearnMore()
        {
            // Opens a fixed external page.
            await Navigate("https://www.moviechain.example/covid-19-update");
        }

        public ICommand DelayBillingCommand { get; }

        void DelayBilling()
        {
            // Does nothing when no main view model was supplied.
            SubscriptionsMainVM?.DelayBillingCommand.Execute(null);
        }

        public ICommand ResumeMembershipCommand { get; }

        void ResumeMembership()
        {
            SubscriptionsMainVM?.ResumeMembershipCommand.Execute(null);
        }
    }
}
