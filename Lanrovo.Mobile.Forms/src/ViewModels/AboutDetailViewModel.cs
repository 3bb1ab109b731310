/*
 * Web view model that displays an About page whose URL, title and tracking choice arrive through
 * Parameters. Prepare copies these onto the view model. Initialize optionally requests tracking
 * permission, then sets WebViewUrl to the URL with a tracking query string appended.
 */
using Autofac;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class AboutDetailViewModel : TalvabexWebViewModel<AboutDetailViewModel.Parameters>
    {
        public string AboutUrl { get; protected set; }

        /// <summary>
        /// Defaults to false here, while Parameters defaults to true. A non-null Parameters object
        /// that leaves the flag unset therefore triggers the permission request, whereas a null
        /// parameter leaves this false.
        /// </summary>
        public bool ShouldSetTrackingPermission { get; set; } = false;

        public AboutDetailViewModel(ILifetimeScope scope)
            : base(scope)
        {
            OnWebViewErrorCommand = new Command<TalvabexWebViewErrorEventArgs>(OnWebViewErrorHandler);
            AutoTrackTealiumPageView = true;
        }

        public class Parameters
        {
            public string AboutUrl { get; set; }

            public string AboutTitle { get; set; }

            public bool ShouldSetTrackingPermission { get; set; } = true;
        }

        public override void Prepare(Parameters parameter)
        {
            // With a null parameter, AboutUrl and Title stay unset and tracking permission is not
            // requested.
            if (parameter != null)
            {
                AboutUrl = parameter.AboutUrl;
                Title = parameter.AboutTitle;
                ShouldSetTrackingPermission = parameter.ShouldSetTrackingPermission;
            }
        }

        public override string WebViewUrl
        {
            get { return AboutUrl; }
            // Raises change notifications for both WebViewUrl and WebViewHttpHeaders so bindings
            // re-read both. AboutUrl itself raises no notification.
            set
            {
                AboutUrl = value;
                RaisePropertyChanged(nameof(WebViewUrl));
                RaisePropertyChanged(nameof(WebViewHttpHeaders));
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            if (ShouldSetTrackingPermission)
            {
                SetTrackingPermission();
            }
            
            // Runs after the permission request so the query string reflects the answer. It is
            // rebuilt from AboutUrl on every Initialize call.
            WebViewUrl = AboutUrl.AppendTrackingQueryString(IsTrackingAllowed);
        }
    }
}
