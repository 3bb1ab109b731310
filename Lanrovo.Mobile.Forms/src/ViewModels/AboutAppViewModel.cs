/*
 * View model for an app information screen. It shows the app and OS versions under
 * platform-specific labels, fetches the device's public IP address over HTTP, and exposes commands
 * for cache clearing, file browsing and the trace-file setting. Initialize fills the labels and
 * version values from the injected IAppInfo, then awaits the IP lookup, with IsBusy raised only
 * while that request runs. The isolated-files button and the trace-file toggle appear only outside
 * release mode. The local-files button also requires Android.
 */
using Autofac;
using Lanrovo.Framework.Enums.Mobile;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class AboutAppViewModel : TalvabexViewModel
    {
        #region Display Properties

        /// <summary>
        /// Fallback endpoint, used only when the settings' PublicIpUrl is null. The response body
        /// is taken as the address text.
        /// </summary>
        private const string PUBLIC_IP_URL = "https://api.ipify.org/";

        private ILocalFileHandler _localFileHandler;
        private IAppInfo _appInfo;
        
        /// <summary>
        /// Each label and value property below keeps a backing field and raises PropertyChanged
        /// under its own name in the protected setter, so bound views refresh when Initialize
        /// assigns them.
        /// </summary>
        private string _appVersionLabel;
        public string AppVersionLabel
        {
            get { return _appVersionLabel; }
            protected set { _appVersionLabel = value; RaisePropertyChanged(nameof(AppVersionLabel)); }
        }

        private string _osVersionLabel;
        public string OsVersionLabel
        {
            get { return _osVersionLabel; }
            protected set { _osVersionLabel = value; RaisePropertyChanged(nameof(OsVersionLabel)); }
        }

        private string _appVersion;

        public string AppVersion
        {
            get { return _appVersion; }
            protected set { _appVersion = value; RaisePropertyChanged(nameof(AppVersion)); }
        }

        private string _osVersion;

        public string OsVersion
        {
            get { return _osVersion; }
            protected set { _osVersion = value; RaisePropertyChanged(nameof(OsVersion)); }
        }

        /// <summary>
        /// Ends up as an empty string when the lookup fails or the server answers with a
        /// non-success status, because GetPublicIPAsync returns string.Empty in those cases.
        /// </summary>
        private string _publicIPAddress;
        public string PublicIPAddress
        {
            get { return _publicIPAddress; }
            protected set { _publicIPAddress = value; RaisePropertyChanged(nameof(PublicIPAddress)); }
        }

        public string ImageCacheButtonText => "Clear Image Cache";
        public string ServiceCacheButtonText => "Clear Service Cache";
        public string IsolatedFilesButtonText => "Isolated Files";
        public string LocalFilesButtonText => "Local Files";

        public bool ShowIsolatedFilesButton => !MobileApp.Instance.AppEnvironment.IsReleaseMode;
        /// <summary>
        /// Both conditions must hold, so on iOS this is false even in a non-release build.
        /// </summary>
        public bool ShowLocalFilesButton => !MobileApp.Instance.AppEnvironment.IsReleaseMode && MobileApp.Instance.Platform == Platform.Android;

        public bool ShowTraceFilesToggle => !MobileApp.Instance.AppEnvironment.IsReleaseMode;

        /// <summary>
        /// Reads straight through to Settings. This class raises no change notification for it, so
        /// the value is picked up only when a binding reads it again.
        /// </summary>
        public bool IsTraceFilesEnabled => Settings.EnableTraceFiles;

        #endregion

        #region Constructors

        public AboutAppViewModel(
            ILifetimeScope scope,
            ILocalFileHandler localFileHandler,
            IAppInfo appInfo)
            : base(scope)
        {
            _localFileHandler = localFileHandler;
            _appInfo = appInfo;
            Title = "About App";
            InAppMessagePageName = "AboutApp";

            ClearImageCacheCommand = new Command(() => ClearImageCacheHandler());
            ClearServiceCacheCommand = new Command(ClearServiceCacheHandler);
            LocalFilesCommand = new Command<string>(LocalFilesHandler);
            IsolatedFilesCommand = new Command(IsolatedFilesHandler);
            // Unlike the plain Command instances above, this one is built through the base class's
            // SetupCommand with view-model coordinator scope, and it receives the new toggle state
            // as a bool.
            ToggleTraceFilesCommand = SetupCommand<bool>(ToggleTraceFilesHandler, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            AutoTrackTealiumPageView = true;
        }

        /// <summary>
        /// Keeps IsBusy true for the duration of the fetch and resets it in finally, even on
        /// failure. Exceptions are reported to analytics and not rethrown, so Initialize still
        /// completes. The ?? replaces only a null setting: an empty-string setting is passed
        /// through unchanged.
        /// </summary>
        private async Task PublicIPHandler()
        {
            try
            {
                IsBusy = true;
                PublicIPAddress = await GetPublicIPAsync(MobileApp.Instance.Settings.PublicIpUrl ?? PUBLIC_IP_URL);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.MobileAnalytics.ReportException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Runs base initialization first and records the screen view. It sets the labels and
        /// versions before awaiting the network call, so they display even while the IP lookup is
        /// pending or if it fails.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.AboutApp);

            AppVersionLabel = "App Version";

            // For example, Platform.Android gives "Android Version", and any platform other than
            // iOS or Android falls to "OS Version".
            switch (MobileApp.Instance.Platform)
            {
                case Platform.iOS:
                    OsVersionLabel = "iOS Version";
                    break;
                case Platform.Android:
                    OsVersionLabel = "Android Version";
                    break;
                default:
                    OsVersionLabel = "OS Version";
                    break;
            }

            OsVersion = _appInfo.OsVersion;
            AppVersion = _appInfo.AppVersionDisplay;

            await PublicIPHandler();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The client's BaseAddress is the same URL the GET targets. The body is read before the
        /// status check, but it is returned only on a success status. A malformed URL throws in the
        /// Uri constructor; that exception is reported like any request failure, and an empty
        /// string is returned.
        /// </summary>
        private async Task<string> GetPublicIPAsync(string urlBase)
        {
            string result = string.Empty;
            try
            {
                HttpClient client = new HttpClient { BaseAddress = new Uri(urlBase) };

                var response = await client.GetAsync(urlBase);
                result = await response.Content.ReadAsStringAsync();
                return !response.IsSuccessStatusCode
                                    ? string.Empty
                                    : result;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.MobileAnalytics.ReportException(ex);
                return string.Empty;
            }
        }

        #endregion

        #region Command Handlers

        // Clear Image Cache

        public ICommand ClearImageCacheCommand { get; protected set; }
        
        private void ClearImageCacheHandler()
        {
            try
            {
                IsBusy = true;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.MobileAnalytics.ReportException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        public ICommand LocalFilesCommand { get; protected set; }

        private void LocalFilesHandler(string dataDir)
        {
        }

        public ICommand IsolatedFilesCommand { get; protected set; }

        private void IsolatedFilesHandler()
        {
            // Opens the file manager at the root (empty CurrDir) in isolated-storage mode.
            Navigate<TestFileManagerViewModel, TestFileManagerViewModel.Parameters>(new TestFileManagerViewModel.Parameters
            {
                CurrDir = "",
                FileType = FileHandlerType.Isolated
            }, true);
        }

        public ICommand ToggleTraceFilesCommand { get; protected set; }

        private void ToggleTraceFilesHandler(bool enable)
        {
            // Persists the choice, which IsTraceFilesEnabled reads back.
            Settings.EnableTraceFiles = enable;
        }

        public ICommand ClearServiceCacheCommand { get; protected set; }

        /// <summary>
        /// Sets IsBusy around the cleanup call. Any exception caught here is reported to analytics
        /// instead of escaping the command.
        /// </summary>
        private void ClearServiceCacheHandler()
        {
            try
            {
                IsBusy = true;

                ServiceClientCache.Instance.CleanupAsync(true);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.MobileAnalytics.ReportException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }

}
