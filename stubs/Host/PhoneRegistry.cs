// Stand-ins for what the phone head registers: app and device facts, push, analytics, brightness,
// privacy, QR codes, progress HUD and the other device services. Each does the plainest thing that
// lets the app's code run; what a user would see is printed on the screen.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Framework.Enums.Mobile;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Mobile.Forms;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Mobile.Forms.Views;

namespace Lanrovo.Host
{
    internal sealed class PhoneRegistry : Module
    {
        private readonly Screen _screen;

        public PhoneRegistry(Screen screen)
        {
            _screen = screen;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterInstance(new PhoneAppInfo()).As<IAppInfo>();
            builder.RegisterInstance(new SilentAnalytics()).As<IMobileAnalytics>();
            builder.RegisterInstance(new PhonePush()).As<IPushNotificationHelper>();
            builder.RegisterInstance(new NoTraces()).As<IFirebasePerformance>();
            builder.RegisterInstance(new PhoneBrightness()).As<IDeviceBrightnessService>();
            builder.RegisterInstance(new PhonePrivacy()).As<IDataPrivacyMgr>();
            builder.RegisterInstance(new TextQrCodes()).As<IQrCodeService>();
            builder.RegisterInstance(new NoAds()).As<IAldevikService>();
            builder.RegisterInstance(new PhoneAppStore()).As<IAppStoreDirector>();
            builder.RegisterInstance(new PhoneCineMode()).As<ICineModeService>();
            builder.RegisterInstance(_screen).As<IProgressIndicator>();
            builder.RegisterType<PhoneRatingMgr>().As<IRatingMgr>().SingleInstance();
            builder.RegisterInstance(new NoKeyboard()).As<ITalvabexKeyboardService>();
            builder.RegisterInstance(new NoRecommendations()).As<IRecommendationEngine>();
            builder.RegisterInstance(new NoWallet()).As<IAppleWallet>();
        }

        /// <summary>
        /// No on-screen keyboard: commands type straight into the fields.
        /// </summary>
        private sealed class NoKeyboard : ITalvabexKeyboardService
        {
            public Task HideKeyboard(int postDelay = 0) => Task.CompletedTask;
        }

        /// <summary>
        /// The recommendation SDK of the phone: it has nothing to recommend.
        /// </summary>
        private sealed class NoRecommendations : IRecommendationEngine
        {
            private RecommendedMoviesCallback _recommended;
            private TrendingMoviesCallback _trending;
            public void SetRecommendedMoviesHandler(RecommendedMoviesCallback handler) => _recommended = handler;
            public void CallRecommendedMoviesHandler() => _recommended?.Invoke(new List<Lanrovo.Web.Umbraco.Mobile.ApiModels.RecommendedMovieItem>());
            public void SetTrendingMoviesHandler(TrendingMoviesCallback handler) => _trending = handler;
            public void CallTrendingMoviesHandler() => _trending?.Invoke(new List<Lanrovo.Web.Umbraco.Mobile.ApiModels.RecommendedMovieItem>());
            public void SendRecommendedMovieClickThru() { }
            public void SendTrendingMovieClickThru() { }
        }

        /// <summary>
        /// Android has no Apple Wallet.
        /// </summary>
        private sealed class NoWallet : IAppleWallet
        {
            public Task<bool> AddToPassbook(string customerd, Lanrovo.Mobile.Forms.ViewModels.TalvabexViewModel vm) => Task.FromResult(false);
            public Task<bool> AddToPassbook(long confirmationNumber, string emailAddress, Lanrovo.Mobile.Forms.ViewModels.TalvabexViewModel vm) => Task.FromResult(false);
        }

        /// <summary>
        /// The store's rating prompt, as the line it would show.
        /// </summary>
        private sealed class PhoneRatingMgr : RatingMgr
        {
            public PhoneRatingMgr(IMobileAnalytics analytics, IFileHandler fileHandler) : base(analytics, fileHandler)
            {
            }

            public override void DoAppRating(string triggerName = null) => Console.WriteLine("[Store] rate this app");
        }

        /// <summary>
        /// The installed app: version 5.0.0 on Android 13.
        /// </summary>
        private sealed class PhoneAppInfo : IAppInfo
        {
            public string AppVersion => "5.0.0";
            public string AppVersionDisplay => "5.0.0 (500)";
            public string OsVersion => "13";
            public Platform Platform => Platform.Android;
        }

        private sealed class SilentAnalytics : IMobileAnalytics
        {
            public void InitializeAnalytics() { }
            public void MeasureScreen(string screenName) { }
            public void MeasureEvent(string category, string action, string label = null, long value = 0, Dictionary<string, string> eventParams = null) { }
            public void MeasureEvent(string eventId, Dictionary<string, string> eventParams = null, bool keepValueSpaces = false) { }
            public void MeasureECommerce(ECommerceTransaction transaction) { }
            public void ReportException(Exception exeption, Dictionary<string, string> additionalInfo = null) => Console.Error.WriteLine($"[Exception] {exeption}");
            public void SetUserId(string userId) { }
        }

        /// <summary>
        /// Notifications stay off until the user allows them at the system prompt, which this
        /// phone answers "Allow" and remembers in its own settings. The prompt pauses the app, so
        /// the app resumes when it closes.
        /// </summary>
        private sealed class PhonePush : IPushNotificationHelper
        {
            private static readonly string AllowedFile = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "phone-settings", "notifications-allowed");

            public Task<bool> PushNotificationsAllowed() => Task.FromResult(System.IO.File.Exists(AllowedFile));
            public void OpenSettings() => Console.WriteLine("[Settings] notifications");
            public Task<bool> EnablePushNotificationsForDevice()
            {
                Lanrovo.Mobile.Forms.Settings.TalvabexPushToken = "phone-push-token";
                if (!System.IO.File.Exists(AllowedFile))
                {
                    Console.WriteLine("[System] Allow Lanrovo to send you notifications? Allow");
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(AllowedFile));
                    System.IO.File.WriteAllText(AllowedFile, "");
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() => Xamarin.Forms.Application.Current.SendResume());
                }
                return Task.FromResult(true);
            }
            public Task<bool> HasUserPreviouslyDeniedNotifications() => Task.FromResult(false);
            public void SetAppIconBadgeCount(int badgeCount) { }
            /// <summary>
            /// A push arrives as its data fields (title, message, navigationUrl, category, ...); the
            /// system stamps when it arrived.
            /// </summary>
            public LanrovoRemoteNotification ParseNotification<T>(T data)
            {
                var notification = Newtonsoft.Json.Linq.JObject.FromObject(data).ToObject<LanrovoRemoteNotification>();
                notification.Id ??= Guid.NewGuid().ToString("N");
                notification.Received = DateTime.UtcNow;
                return notification;
            }
        }

        private sealed class NoTraces : IFirebasePerformance
        {
            public void IncrementMetric(string metricName, long incrementValue) { }
            public object StartTrace(string name) => name;
            public void StopTrace(object instance) { }
            public void StopTrace() { }
        }

        private sealed class PhoneBrightness : IDeviceBrightnessService
        {
            private float _brightness = 0.5f;
            private float _cached = 0.5f;
            public float GetBrightness() => _brightness;
            public void CacheBrightness() => _cached = _brightness;
            public void SetBrightness(float brightness) => Show(brightness);
            public void SetMaxBrightness() => Show(1);
            public void RestoreBrightness() => Show(_cached);

            private void Show(float brightness)
            {
                _brightness = brightness;
                Console.WriteLine($"[Brightness] {brightness:P0}");
            }
        }

        /// <summary>
        /// Android asks for no tracking consent; tracking is allowed.
        /// </summary>
        private sealed class PhonePrivacy : IDataPrivacyMgr
        {
            public Task<AdvertisingInfo> GetAdvertisingInfo() => Task.FromResult(new AdvertisingInfo { IsAdTrackingEnabled = true, AdvertisingId = "00000000-0000-0000-0000-000000000000" });
            public Task<bool> IsTrackingAllowed(bool includeCCPACheck, bool includeEverDeniedCheck = false) => Task.FromResult(true);
            public bool ShouldShowAppTrackingTransparencyPrompt() => false;
            public Task<bool> ShowAppTrackingTransparencyPrompt() => Task.FromResult(true);
        }

        /// <summary>
        /// Nothing is drawn here, so a QR code's bytes are its text.
        /// </summary>
        private sealed class TextQrCodes : IQrCodeService
        {
            public Task<byte[]> GetQrCodeBytesAsync(string qrCode, int height, int width) => Task.FromResult(Encoding.UTF8.GetBytes(qrCode ?? ""));
        }

        private sealed class NoAds : IAldevikService
        {
            public void InitializeSDK(string clientKey) { }
        }

        private sealed class PhoneAppStore : IAppStoreDirector
        {
            public void GoToAppStore() => Console.WriteLine("[Store] app page");
        }

        private sealed class PhoneCineMode : ICineModeService
        {
            public bool IsCineModeOn { get; private set; }
            public void Initialize(CineModePage cineModePage) => IsCineModeOn = true;
            public void CleanUp() => IsCineModeOn = false;
            public void OnSleep() { }
            public void OnResume() { }
        }
    }
}
