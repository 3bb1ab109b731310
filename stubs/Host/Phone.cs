// Stand-in for the Android head that starts the app: the platform, the main loop, the device
// services, `new App(...)`, and the screen the commands act on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;
using Newtonsoft.Json.Linq;
using Autofac;
using Shiny;
using Shiny.Jobs;
using Shiny.Locations;
using Xamarin.Forms;

namespace Lanrovo.Host
{
    public sealed class Phone
    {
        private readonly MainLoop _loop = new MainLoop();
        private readonly Screen _screen = new Screen();
        private readonly NetworkActivity _network = new NetworkActivity();

        /// <summary>
        /// Starts the app against the backend at serviceUrl and waits for its first screen.
        /// </summary>
        /// <param name="link">A link the app is opened with, handed on as the app's pending navigation.</param>
        public static async Task<Phone> Start(string serviceUrl, string link = null)
        {
            var phone = new Phone();
            if (!string.IsNullOrEmpty(link))
            {
                MainViewModel.HasPendingNavigation = true;
                MainViewModel.PendingNavigationUrl = link;
            }
            PhonePlatform.Init(phone._loop);
            ShinyHost.Init(new TalvabexShinyStartup());
            var environment = new AppEnvironment
            {
                Name = "Phone (local backend)",
                BaseServiceUrl = serviceUrl,
                BaseWebUrl = serviceUrl,
                IsReleaseMode = false
            };
            await phone._loop.Invoke(() =>
            {
                var app = new App(new PhoneRegistry(phone._screen), environment);
                app.ModalPushed += (sender, e) => { WatchNavigation(e.Modal); e.Modal.SendAppearing(); };
                app.DescendantAdded += (sender, e) => WatchNavigation(e.Element);
                app.ModalPopped += (sender, e) => e.Modal.SendDisappearing();
                // A page pushed on a modal navigation stack appears, and leaves when it is popped.
                app.ModalPushed += (sender, e) =>
                {
                    if (e.Modal is NavigationPage navigation)
                    {
                        navigation.Pushed += (s, pushed) => pushed.Page.SendAppearing();
                        navigation.Popped += (s, popped) => popped.Page.SendDisappearing();
                    }
                };
                app.PropertyChanging += (sender, e) => { if (e.PropertyName == nameof(Application.MainPage)) app.MainPage?.SendDisappearing(); };
                app.PropertyChanged += (sender, e) => { if (e.PropertyName == nameof(Application.MainPage)) { WatchNavigation(app.MainPage); app.MainPage?.SendAppearing(); } };
                app.MainPage?.SendAppearing();
            });
            await phone.Settle();
            return phone;
        }

        private static readonly HashSet<NavigationPage> Watched = new HashSet<NavigationPage>();

        /// <summary>
        /// As the phone's navigation does, a page pushed appears over the one it hides, and
        /// popping a page makes the one below appear again.
        /// </summary>
        private static void WatchNavigation(Element element)
        {
            if (element is not NavigationPage navigation || !Watched.Add(navigation))
                return;
            navigation.Pushed += (sender, e) =>
            {
                navigation.Navigation.NavigationStack.Reverse().Skip(1).FirstOrDefault()?.SendDisappearing();
                e.Page.SendAppearing();
            };
            navigation.Popped += (sender, e) =>
            {
                e.Page.SendDisappearing();
                navigation.CurrentPage?.SendAppearing();
            };
        }

        private Task Settle() => _loop.WaitIdle(() => _network.InFlight, TimeSpan.FromMilliseconds(300), TimeSpan.FromSeconds(20));

        /// <summary>
        /// Carries out one command and returns the screen once the app has settled.
        /// </summary>
        public async Task<string> Run(string command)
        {
            string error = null;
            await _loop.Invoke(() => error = Happen(command) ?? _screen.Execute(command));
            await Settle();
            return (!string.IsNullOrEmpty(error) ? error + "\n" : "") + await Show();
        }

        /// <summary>
        /// Runs the app's own code on the main loop, as the phone head does, and returns the screen
        /// once the app has settled.
        /// </summary>
        public async Task<string> Run(Func<Task> code)
        {
            Task running = null;
            await _loop.Invoke(() => running = code());
            await Settle();
            await running;
            return await Show();
        }

        /// <summary>
        /// What happens to the phone rather than on its screen: "open URL" hands a link to the running
        /// app, "sleep" and "resume" send it to the background and bring it back, "push JSON" delivers
        /// a push with those data fields and "notification" taps it in the tray, "jobs" runs the app's
        /// background jobs as the phone does in its own time, "enter ID" and "exit ID" walk into and
        /// out of a monitored geofence. Returns null for a command meant for the screen, or what to
        /// print.
        /// </summary>
        private static string Happen(string line)
        {
            var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            switch (parts.Length > 0 ? parts[0].ToLowerInvariant() : "")
            {
                case "open" when parts.Length > 1:
                    _ = App.Current.NavigationService.Navigate(parts[1].Trim());
                    return "";
                case "sleep":
                    Application.Current.SendSleep();
                    return "[The app is in the background]";
                case "resume":
                    Application.Current.SendResume();
                    return "";
                case "push" when parts.Length > 1:
                    var pushed = App.Current.Container.Resolve<IPushNotificationHelper>().ParseNotification(JObject.Parse(parts[1]));
                    NotificationsMgr.Instance.AddNotification(pushed);
                    return $"[Notification] {pushed.Title}: {pushed.Message}";
                case "notification":
                    // Tapping the notification in the tray opens the app at its inbox.
                    MainViewModel.HasPendingNavigation = true;
                    MainViewModel.PendingNavigationUrl = nameof(NotificationsViewModel);
                    var main = (Application.Current.MainPage as NavigationPage)?.RootPage ?? Application.Current.MainPage;
                    _ = (main as MainPage)?.ViewModel.ProcessPendingNavigation();
                    return "";
                case "jobs":
                    _ = ShinyHost.Resolve<IJobManager>().RunAll();
                    return "";
                case "enter" or "exit" when parts.Length > 1:
                    var state = parts[0].ToLowerInvariant() == "enter" ? GeofenceState.Entered : GeofenceState.Exited;
                    var geofences = (InMemoryGeofenceManager)ShinyHost.Resolve<IGeofenceManager>();
                    return geofences.Cross(parts[1].Trim(), state) ? "" : $"No geofence is monitored: {parts[1].Trim()}";
                default:
                    return null;
            }
        }

        public async Task<string> Show()
        {
            string text = null;
            await _loop.Invoke(() => text = _screen.Render());
            return text;
        }
    }
}
