/*
 * Drives the watch-list panel on a movie details screen, which invites the user to add the movie
 * to a watch list and to turn on push notifications. The constructor resolves the push helper,
 * subscribes to watch-list change and app lifecycle messages, and wires the commands. Initialize
 * then runs SetupState, which also reruns after each watch-list change message and on resume.
 * SetupState refreshes the notification permission, reads watch-list membership, and from those
 * two flags picks the title, message, button, icon and button command. The real add action is the
 * command passed in by the caller, and Stop unregisters from the messenger.
 */
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class MovieDetailsWatchListViewModel : TalvabexViewModel
    {
        private string _messageText;
        private string _buttonText;
        private string _pandelTitle;
        private MovieMetaData _movieMeta;
		private bool _hasNotificationsEnabled;
        private bool _inWatchList;
        private bool _showButton = true;

        private string _iconSource;

        const string DATE_FORMAT = "dddd, MMMM d, yyyy";

        /// <summary>
        /// Caller-supplied command that WatchListCommand forwards to with a null parameter; if it
        /// is null, the forward does nothing.
        /// </summary>
        private ICommand _watchListArgCommand;

        private IPushNotificationHelper _pushNotificationHelper;

        public string MessageText { get => _messageText; set => SetProperty(ref _messageText, value); }
        public string ButtonText { get => _buttonText; set => SetProperty(ref _buttonText, value); }
        public string PanelTitle { get => _pandelTitle; set => SetProperty(ref _pandelTitle, value); }
        public MovieMetaData MovieMeta { get => _movieMeta; set => SetProperty(ref _movieMeta, value); }
        public bool HasNotificationsEnabled { get => _hasNotificationsEnabled; set => SetProperty(ref _hasNotificationsEnabled, value); }
        public bool InWatchList { get => _inWatchList; set => SetProperty(ref _inWatchList, value); }
        public bool ShowButton { get => _showButton; set => SetProperty(ref _showButton, value); }
        public string IconSource { get => _iconSource; set => SetProperty(ref _iconSource, value); }

        public ICommand SetNotificationsCommand { get; set; }
        public ICommand WatchListCommand { get; set; }
        public ICommand ButtonCommand { get; set; }
        public ICommand IconCommand { get; set; }

        /// <summary>
        /// Differs from the constructor only in converting the BasicMovie with ToMovieMetaData
        /// first.
        /// </summary>
        public static MovieDetailsWatchListViewModel CreateNoShowtimes(ILifetimeScope scope, BasicMovie basicMovie, 
                                                                       ICommand watchListCommand)
        {
            return new MovieDetailsWatchListViewModel(scope, basicMovie.ToMovieMetaData(), 
                                                      watchListCommand);
        }

        public MovieDetailsWatchListViewModel(ILifetimeScope scope, MovieMetaData movieMeta,
                                              ICommand watchListCommand) : base(scope)
        {
			_pushNotificationHelper = scope.Resolve<IPushNotificationHelper>();

            // Both handlers rerun SetupState, so the panel follows watch-list edits made elsewhere
            // and permission changes made while the app was away; Stop removes these
            // registrations.
            WeakReferenceMessenger.Default.Register<WatchListChangeMessage>(this, OnWatchListChanged);
            WeakReferenceMessenger.Default.Register<AppLifeCycleEventMessage>(this, OnLifeCycleEvenet);

            MovieMeta = movieMeta;

            _watchListArgCommand = watchListCommand;

            // These commands must exist before SetupState runs, because it copies
            // SetNotificationsCommand or WatchListCommand into ButtonCommand; ButtonCommand stays
            // null until then.
            IconCommand = SetupCommand(IconTapHandler);
            SetNotificationsCommand = SetupAsyncCommand(EnableRemoteNotificationsHandler);
            WatchListCommand = SetupCommand(WatchListHandler);
        }

        private async void OnLifeCycleEvenet(object r, AppLifeCycleEventMessage obj)
        {
            // Only a resume triggers a refresh, since notification permission can be changed in
            // system settings while the app is in the background.
            if (obj.EventThatHappened == AppLifeCycleEvent.OnResume)
            {
                await SetupState();
            }
        }

        public override void Stop()
        {
            base.Stop();
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

		public override async Task Initialize()
		{
            await base.Initialize();
            // IsInitialized is forced false while SetupState runs and set true only after it
            // completes, whatever base.Initialize left it as.
            IsInitialized = false;

            await SetupState();

            IsInitialized = true;
        }

        /// <summary>
        /// Four outcomes: enabled and in list hides the button and sets ButtonCommand to null;
        /// enabled and not in list offers Add via WatchListCommand; disabled and in list offers
        /// Enable Push Notifications via SetNotificationsCommand; disabled and not in list offers
        /// Add with the disabled icon.
        /// </summary>
        private async Task SetupState()
        {
            // Must run before the branching below, which depends on the refreshed
            // HasNotificationsEnabled.
            await SetupPushState();
            InWatchList = Account.Instance.IsMovieInWatchList(MovieMeta.LanrovoId);

            PanelTitle = InWatchList ? "Added to Your Watch List" : "Looking for tickets?";

            if (HasNotificationsEnabled)
            {
                MessageText = InWatchList ? "We’ll let you know when tickets are on sale." :
                                            "Add this movie to your watch list and we’ll notify you when tickets are on sale.";
                ShowButton = !InWatchList;
                ButtonText = InWatchList ? "This button should be hidden" : "Add to Watch List";
                ButtonCommand = InWatchList ? null : WatchListCommand;
                IconSource = "notificationsImage";
            }
            else
            {
                MessageText = InWatchList ? "Enable push notifications and we’ll send you updates for the movies in your list." :
                                            "Add this movie to your watch list and check back soon.";

                // The button is shown in both cases of this branch.
                ShowButton = true;
                ButtonText = InWatchList ? "Enable Push Notifications" : "Add to Watch List";
                ButtonCommand = InWatchList ? SetNotificationsCommand : WatchListCommand;
                IconSource = InWatchList ? "notificationsImage" : "watchListDisabledImage";
            }
        }

        /// <summary>
        /// If the helper throws, the exception is logged and HasNotificationsEnabled keeps its
        /// previous value; Settings is written only when it differs from the new value.
        /// </summary>
        private async Task SetupPushState()
        {
            try
            {
                HasNotificationsEnabled = await _pushNotificationHelper.PushNotificationsAllowed();

                if (HasNotificationsEnabled != Settings.NotificationsAllowed)
                {
                    Settings.NotificationsAllowed = HasNotificationsEnabled;
                }
            } catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
            
        }

        void WatchListHandler()
        {
            _watchListArgCommand?.Execute(null);
        }

        private async void OnWatchListChanged(object r, WatchListChangeMessage message)
        {
            await SetupState();
        }

        /// <summary>
        /// Only an iOS grant refreshes the panel directly; an Android grant and any denial both go
        /// to NotifyUserToOpenSettings.
        /// </summary>
        private async Task EnableRemoteNotificationsHandler()
        {
            var pushPermissionGranted = await _pushNotificationHelper.EnablePushNotificationsForDevice();
            if (pushPermissionGranted) {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    await SetupState();
                }
                else
                {
                    await NotifyUserToOpenSettings();
                }
            }
            else
            {
                await NotifyUserToOpenSettings();
            }
        }
        
        /// <summary>
        /// The alert appears only if the user denied before; confirming it opens system settings
        /// through the helper.
        /// </summary>
        private async Task NotifyUserToOpenSettings()
        {
            if (await _pushNotificationHelper.HasUserPreviouslyDeniedNotifications())
            {
                var title = string.Empty;
                var message = "Receiving notifications is currently disabled. Please update your settings and allow notifications.";
                var positive = "Open Settings";
                var negative = "Cancel";

                if (await App.Current.MainPage.DisplayAlert(title, message, positive, negative))
                {
                    _pushNotificationHelper.OpenSettings();
                }
            }

            // Set on every call, whether or not the alert was shown or accepted.
            Settings.HasUserDeniedRemoteNotifications = true;
        }

        void IconTapHandler()
        {
            // Acts only in the case where notifications are off and the movie is not listed, the
            // same case where the button is Add to Watch List with the disabled icon.
            if (!InWatchList && !HasNotificationsEnabled)
            {
                WatchListCommand.Execute(null);
            }
        }
	}
}
