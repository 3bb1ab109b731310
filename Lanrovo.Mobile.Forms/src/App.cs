using System;
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Iterable;
using Lanrovo.Mobile.Forms.Theming;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms
{
    /// <summary>
    /// The part of App that the phone head calls: it builds the container from CoreRegistry and the
    /// head's own registrations, starts MobileApp, applies the theme and shows the startup page.
    /// </summary>
    public partial class App : Application
    {
        /// <param name="platformRegistry">What the phone head registers: IAppInfo, IMobileAnalytics,
        /// IPushNotificationHelper, IFirebasePerformance and the other device services.</param>
        /// <param name="defaultEnvironment">The environment used when none was saved.</param>
        public App(Autofac.Module platformRegistry, AppEnvironment defaultEnvironment)
        {
            InitializeComponent();

            var builder = new ContainerBuilder();
            builder.RegisterModule<CoreRegistry>();
            builder.RegisterModule(platformRegistry);
            Container = builder.Build();
            NavigationService = Container.Resolve<ITalvabexNavigationService>();

            var fileHandler = Container.Resolve<IFileHandler>();
            ServiceClientCache.Initialize(fileHandler);
            CineMode.Initialize(fileHandler);
            HttpServiceClient.Tracer = Container.Resolve<ITalvabexTracer>();
            MobileApp.Initialize(fileHandler, Container.Resolve<ITalvabexTracer>(), Container.Resolve<IAppInfo>(),
                Container.Resolve<IMobileAnalytics>(), Container.Resolve<IIterable>(),
                Container.Resolve<IPushNotificationHelper>(), Container.Resolve<IFirebasePerformance>());
            if (MobileApp.Instance.AppEnvironment == null)
            {
                MobileApp.Instance.AppEnvironment = defaultEnvironment;
            }

            ScreenWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
            ScreenHeight = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density;

            ApplyTheme();

            NavigationService.SetMainPage<StartupViewModel, StartupViewModel.Parameter>(new StartupViewModel.Parameter { Restarting = false });
        }

        public static new App Current => (App)Application.Current;

        public IContainer Container { get; }

        public ITalvabexNavigationService NavigationService { get; }

        public NamedResources NamedResources { get; private set; }

        public AppTheme SelectedTheme { get; private set; }

        public string SelectedThemeCaption => SelectedTheme.ToString();

        public event EventHandler<AppTheme> SelectedThemeChanged;

        /// <summary>
        /// The device has its own light or dark setting that the app can follow.
        /// </summary>
        public bool OSThemingSupported => RequestedTheme != OSAppTheme.Unspecified;

        /// <summary>
        /// Screen size in device-independent units.
        /// </summary>
        public double ScreenWidth { get; }

        public double ScreenHeight { get; }

        /// <summary>
        /// The customer's choice wins; without one the app follows the device where it can.
        /// </summary>
        public void ApplyTheme()
        {
            var darkThemeOn = Settings.DarkThemeOn ?? (OSThemingSupported && RequestedTheme == OSAppTheme.Dark);
            SelectedTheme = darkThemeOn ? AppTheme.Dark : AppTheme.Light;

            Resources.MergedDictionaries.Clear();
            Resources.MergedDictionaries.Add(darkThemeOn ? (ResourceDictionary)new DarkTheme() : new LightTheme());
            NamedResources = new NamedResources(Resources);

            SelectedThemeChanged?.Invoke(this, SelectedTheme);
        }

        protected override void OnSleep()
        {
            WeakReferenceMessenger.Default.Send(new AppLifeCycleEventMessage(AppLifeCycleEvent.OnSleep));
        }

        protected override void OnResume()
        {
            WeakReferenceMessenger.Default.Send(new AppLifeCycleEventMessage(AppLifeCycleEvent.OnResume));
        }
    }
}
