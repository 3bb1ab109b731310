/*
 * Shows one in-app message as HTML in a web view and reports interactions with it to the Iterable
 * service. Prepare must run first: it stores the message view model and builds HtmlSource from its
 * HTML, and without it MessageVM stays null and both tracking methods do nothing.
 * MessageCTA_Clicked records a tapped link. MessageClosed records the close as "link" or "other"
 * according to LinkTapped, then consumes the message.
 */
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Iterable;
using Lanrovo.Mobile.Forms.Services.Iterable.Responses;
using System.Threading.Tasks;
using Autofac;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.Views;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MessageDetailViewModel : TalvabexViewModel<MessageDetailViewModel.Parameters>
	{
        public class Parameters
        {
            public MessageViewModel MessageVM { get; set; }

            public Parameters(MessageViewModel messageVM)
            {
                MessageVM = messageVM;
            }
        }

		private HtmlWebViewSource _htmlSource;

        /// <summary>
        /// Default vertical placement for the message content until VLayoutOptions is set.
        /// </summary>
        private LayoutOptions _verticalOptions = LayoutOptions.CenterAndExpand;

        public HtmlWebViewSource HtmlSource
        {
            get
            {
                return _htmlSource;
            }
            private set
            {
                _htmlSource = value;
                // Raised by hand because the setter is private and only SetHtmlSource assigns it,
                // so bound web views pick up the new HTML.
                RaisePropertyChanged("HtmlSource");
            }
        }

        public LayoutOptions VLayoutOptions
        {
            get { return _verticalOptions; }
            set { SetProperty(ref _verticalOptions, value); }
        }

        public MessageViewModel MessageVM { get; private set; }

        public MessageDetailViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "In-App Message";
        }

        public override void Prepare(Parameters parameter)
        {
            // A null parameter leaves the view model empty, with no message and no HTML source.
            if (parameter != null)
            {
                MessageVM = parameter.MessageVM;
                // SetHtmlSource reads MessageVM, so the assignment above must come first.
                SetHtmlSource();
                SetVLayoutOption(MessageVM);
            }
            
        }

        private void SetVLayoutOption(MessageViewModel msgVM)
        {
            if (msgVM.InAppMessage != null)
            {
                DisplaySettings ds = msgVM.InAppMessage.Content.DisplaySettings;
            }     
        }

        private void SetHtmlSource()
        {
            // CSS color expects plain hex, so the alpha channel is dropped from the theme's body
            // text color.
            string hexValue = App.Current.NamedResources.bodyTextColor.GetHexValueNoAlpha();
            // The message body is wrapped so its text uses the app's font stack and body color
            // over a transparent background, and the viewport meta fixes the scale at 1 so the
            // page fits the device width without zooming.
            string html = "<style>body{color:" + hexValue + "; font-family: 'Roboto', '-apple-system','HelveticaNeue', 'sans-serif';  background-color: transparent}</style><meta name='viewport' content='width=device-width,initial-scale=1,maximum-scale=1'/><body>" + MessageVM.HtmlContent + "</body>";
            HtmlSource = new HtmlWebViewSource()
            {
                Html = html
            };
        }

        public async Task MessageCTA_Clicked(string url)
        {
            var iterableService = Scope.Resolve<IIterable>();
            if (iterableService != null && MessageVM != null)
            {
                await iterableService.TrackInAppMessageCLickAsync(Account.Instance.Customer, MessageVM.InAppMessage, url);
            }            
        }

        /// <summary>
        /// Set when a link in the message is tapped, so the close that follows counts as a link.
        /// </summary>
        public bool LinkTapped { get; set; }

        /// <summary>
        /// The popup closed, by a link or otherwise: the close is recorded and the message
        /// consumed, so it is not shown again.
        /// </summary>
        public async Task MessageClosed()
        {
            var iterableService = Scope.Resolve<IIterable>();
            if (MessageVM != null)
            {
                await iterableService.TrackInAppMessageCloseAsync(Account.Instance.Customer, MessageVM.InAppMessage, LinkTapped ? "link" : "other");
                // The consume call always passes "other", whatever LinkTapped holds.
                await iterableService.InAppMessageConsumeAsync(Account.Instance.Customer, MessageVM.InAppMessage, "other");
            }
        }
    }
}
