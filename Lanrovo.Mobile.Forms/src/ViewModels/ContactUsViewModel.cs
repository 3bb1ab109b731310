/*
 * View model for a contact screen. It shows the support phone number from settings, fixed captions
 * and a multi-line office address. One command dials the support number, and another opens the
 * contact web page in the external browser, tagged with the app version, platform and OS version.
 * Initialize adds screen measurement after base initialization.
 */
using Autofac;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Mobile.Forms.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ContactUsViewModel : TalvabexViewModel
    {
        IAppInfo _appInfo;

        #region Display Properties
        public string PhoneNumber
        {
            // Read from settings on every get, with no change notification.
            get { return MobileApp.Instance.Settings.CSPhoneNumber; }
        }

        public string WebsiteCaption
        {
            get { return "Contact Us"; }
        }

        public string CorporateOfficeLabel
        {
            get { return "Corporate Office"; }
        }

        public string CorporateOfficeInfo
        {
            // Lines are joined with Environment.NewLine, so the separator follows the running
            // platform.
            get { return $@"Example Theatres, Inc.{Environment.NewLine}100 Main Street{Environment.NewLine}Springfield, ST 00000"; }
        }

        #endregion

        #region Constructors

        public ContactUsViewModel(
            ILifetimeScope scope,
            IAppInfo appInfo)
            : base(scope)
        {
            _appInfo = appInfo;

            // The dial command is synchronous and the browser command asynchronous. Both go
            // through the base setup with view-model coordinator scope.
            CallSupportCommand = SetupCommand(CallSupportHandler, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);

            ShowBrowserCommand = SetupAsyncCommand(ShowBrowserHandler, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            Title = "Contact Us";
            InAppMessagePageName = "ContactUs";
            AutoTrackTealiumPageView = true;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            Analytics.MeasureScreen(AnalyticsScreenNames.ContactLanrovo);
        }

        #endregion

        #region Command Handlers

        public ICommand CallSupportCommand { get; }
        private void CallSupportHandler()
        {
            try
            {
                // Xamarin.Essentials throws FeatureNotSupportedException on devices that cannot
                // dial, which becomes an alert here. Other exceptions are not caught and leave the
                // handler.
                PhoneDialer.Open(PhoneNumber);
            }
            catch (FeatureNotSupportedException)
            {
                ShowAlert("Not Supported", "Phone calls are not supported on this device.", "OK");
            }
        }

        public ICommand ShowBrowserCommand { get; }
        private async Task ShowBrowserHandler()
        {
            // Produces a URL like BaseWebUrl +
            // "/contact-us?appVersion=…&platform=Android&osVersion=…", where the platform is the
            // enum member name. External mode opens the system browser rather than an in-app view.
            await Browser.OpenAsync($@"{MobileApp.Instance.BaseWebUrl}/contact-us?appVersion={_appInfo.AppVersion}&platform={_appInfo.Platform.ToString()}&osVersion={_appInfo.OsVersion}", BrowserLaunchMode.External);
        }
        
        #endregion
    }
}
