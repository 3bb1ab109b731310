/*
 * Wraps HTML content for a web view inside a style block setting text color, fonts and a
 * transparent background, and offers commands to open the more-info page or dismiss the panel. The
 * constructor builds HtmlSource once from the content it receives, so setting HtmlContent later
 * does not change HtmlSource. Dismissing writes a stored setting and raises HidePanel for the
 * bound view.
 */
using System;
using Autofac;
using System.Windows.Input;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.Extensions;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MovieRewardsTierWelcomeViewModel : TalvabexViewModel
    {
        string _ctaText;
        string _htmlContent;
        HtmlWebViewSource _htmlSource;
        bool _hidePanel;

        public string DismissText { get { return "Dismiss"; } }
        public string CTA_Text

        {
            get { return _ctaText; }
            set { SetProperty(ref _ctaText, value); }
        }

        public string HtmlContent
        {
            get
            {
                return _htmlContent;
            }
            set
            {
                _htmlContent = value;
                RaisePropertyChanged(nameof(HtmlContent));
            }
        }

        public HtmlWebViewSource HtmlSource
        {
            get
            {
                return _htmlSource;
            }
            private set
            {
                _htmlSource = value;
                RaisePropertyChanged(nameof(HtmlSource));
            }
        }

        public bool HidePanel
        {
            get
            {
                return _hidePanel;
            }
            set
            {
                _hidePanel = value;
                RaisePropertyChanged(nameof(HidePanel));
            }
        }

        public MovieRewardsTierWelcomeViewModel(ILifetimeScope scope, string htmlContent) : base(scope)
        {
            HtmlContent = htmlContent;
            CTA_Text = "Learn More about Movie Club Platinum";

            // The app's named colour as a hex string without alpha, used as the CSS text colour.
            var color = App.Current.NamedResources.mcpLightBlack.GetHexValueNoAlpha();

            // Braces are doubled because string.Format treats single braces as placeholders; {0}
            // is the colour and {1} the content inside body. The viewport tag sets width to the
            // device width and holds the scale at 1.
            var styledHtml = string.Format("<style>body{{color:{0}; font-family: 'Roboto', '-apple-system','HelveticaNeue', 'sans-serif';  background-color: transparent}}</style><meta name='viewport' content='width=device-width,initial-scale=1,maximum-scale=1'/><body>{1}</body>", color, HtmlContent);
            HtmlSource = new HtmlWebViewSource { Html = styledHtml };

            LearnMoreCommand = SetupAsyncCommand(LearnMore);
            DismissPanelCommand = SetupCommand(DismissPanelHandler);
        }

        public ICommand LearnMoreCommand { get; }

        async System.Threading.Tasks.Task LearnMore()
        {
            var parameters = new BasicWebViewModel.Parameters { WebUrl = MobileApp.Instance.Settings.McpMoreInfoURL };
            await Navigate<BasicWebViewModel, BasicWebViewModel.Parameters>(parameters);
        }

        public ICommand DismissPanelCommand { get; }

        void DismissPanelHandler()
        {
            // The stored flag is set to false first, then HidePanel raises its change so the bound
            // view can hide the panel.
            Settings.ShownWelcomeToMCPPanel = false;

            HidePanel = true;
        }
    }
}
