/*
 * Drives the notifications list screen. Initialize loads the stored notifications from
 * NotificationsMgr and wraps each one in a LanrovoNotificationViewModel. Then, on the main thread,
 * it fills the collection and subscribes to the manager's received and deleted events. Stop marks
 * every still-unviewed item as viewed and unsubscribes. Between the two calls, the event handlers
 * keep the collection in step with the manager, always on the main thread because the collection
 * is bound to the view. Deleting goes only through the manager, and opening a detail marks the
 * item viewed after navigation returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Utilities;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class NotificationsViewModel : TalvabexViewModel
    {
        private ObservableCollection<LanrovoNotificationViewModel> _lanrovoNotifications = new ObservableCollection<LanrovoNotificationViewModel>();
        public ObservableCollection<LanrovoNotificationViewModel> LanrovoNotifications
        {
            get => _lanrovoNotifications;
            protected set
            {
                _lanrovoNotifications = value;
                RaisePropertyChanged(nameof(LanrovoNotifications));
            }
        }
        public bool ShowOfflineMessage => MobileApp.Instance.Mode == MobileAppMode.Offline;
        public string OfflineMessage 
        {
            get
            {
                if (!ShowOfflineMessage) return string.Empty;
                return "You may not be able to view notification details due to internet connectivity issues.";
            }
        }
        /// <summary>
        /// The comparison is null-conditional: a null collection gives false, so only an existing,
        /// empty list shows the empty message.
        /// </summary>
        public bool ShowEmptyMessage => LanrovoNotifications?.Count == 0;
        public string EmptyMessage 
        {
            get
            {
                if (!ShowEmptyMessage) { return string.Empty; }
                return "No notifications found.";
            }
        }

        public NotificationsViewModel(Autofac.ILifetimeScope scope) : base(scope)
        {
            ShowNotificationDetail = SetupAsyncCommand<LanrovoNotificationViewModel>(ShowNotificationDetailHandler);
            DeleteNotification = SetupCommand<LanrovoRemoteNotification>(DeleteNotificationHandler);
            
            MakeThreadSafe(LanrovoNotifications);

            Title = "Notifications";
            InAppMessagePageName = "Notifications";
            AutoTrackTealiumPageView = true;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            Tracer.TraceDebug("Notifications", $"NotificationsViewModel.Initialize()");
            Analytics.MeasureScreen(AnalyticsScreenNames.Notifications);
            // Notifications are fetched before marshalling. Only the collection change, the
            // property raises and the event subscriptions run on the main thread.
            var notifications = NotificationsMgr.Instance.GetNotifications();
            await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() => 
            {
                LanrovoNotifications.AddRange(notifications.Select(x => x.ToLanrovoNotificationViewModel(Scope)));
                // Raising all properties refreshes ShowEmptyMessage and EmptyMessage, which depend
                // on the count that just changed.
                RaiseAllPropertiesChanged();

                // Handlers are attached only after the initial items are in, so a newly received
                // notification is inserted above them.
                NotificationsMgr.Instance.NotificationReceived += NotificationReceived;
                NotificationsMgr.Instance.NotificationDeleted += NotificationDeleted;
                NotificationsMgr.Instance.UpdateAppIconBadgeCount(null);
            });
        }

        public override void Stop()
        {
            base.Stop();
            Tracer.TraceDebug("Notifications", $"NotificationsViewModel.Stop()");
            // Leaving the screen counts as viewing everything listed. The handlers are then
            // removed, so events raised after Stop no longer touch the collection.
            foreach(var notificaiton in LanrovoNotifications.Where(x => !x.Viewed.HasValue))
            {
                notificaiton.MarkViewed();
            }
            NotificationsMgr.Instance.NotificationReceived -= NotificationReceived;
            NotificationsMgr.Instance.NotificationDeleted -= NotificationDeleted;
        }

        #region Commands
        public Command ShowNotificationDetail { get; protected set; }

        private async Task ShowNotificationDetailHandler(LanrovoNotificationViewModel notification)
        {
            // When offline, the user sees an alert, and the item is neither opened nor marked
            // viewed.
            if (ShowOfflineAlert())
            {
                return;
            }
            await Navigate<LanrovoNotificationsDetailViewModel, LanrovoNotificationsDetailViewModel.Parameters>(new LanrovoNotificationsDetailViewModel.Parameters { TalvabexNotificationViewModel = notification });
            // Marking happens after Navigate returns. Raising all properties on the item lets its
            // row pick up the new IsNew and TextColor values.
            NotificationsMgr.Instance.MarkNotificationViewed(notification.LanrovoNotification, "DetailsViewed", "NotificationDetail");
            notification.RaiseAllPropertiesChanged();
        }

        private bool ShowOfflineAlert()
        {
            if (MobileApp.Instance.Mode == MobileAppMode.Offline)
            {
                ShowAlert("Offline", "Content not available due to connectivity issues.", "OK");
                return true;
            }
            return false;
        }

        public ICommand DeleteNotification { get; protected set; }
        private void DeleteNotificationHandler(LanrovoRemoteNotification notification)
        {
            // The collection is not changed here; the row is removed only in NotificationDeleted.
            NotificationsMgr.Instance.DeleteNotification(notification);
        }
        #endregion

        private void NotificationReceived(object sender, LanrovoRemoteNotification e)
        {
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
            {
                // Inserting at index 0 keeps the newest notification at the top. The empty-state
                // properties are raised because the list can no longer be empty.
                LanrovoNotifications.Insert(0, e.ToLanrovoNotificationViewModel(Scope));
                RaisePropertyChanged(nameof(ShowEmptyMessage));
                RaisePropertyChanged(nameof(EmptyMessage));
            });
        }

        private void NotificationDeleted(object sender, LanrovoRemoteNotification e)
        {
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
            {
                // Matches by Id and removes only the first match; an unknown Id changes nothing.
                // The empty-state properties are raised only when this removal empties the list.
                var item = LanrovoNotifications.Where(x => x.Id == e.Id).FirstOrDefault();
                if (item != null)
                {
                    LanrovoNotifications.Remove(item);
                    if (LanrovoNotifications.Count == 0)
                    {
                        RaisePropertyChanged(nameof(ShowEmptyMessage));
                        RaisePropertyChanged(nameof(EmptyMessage));
                    }
                    
                }
            });
        }
    }
}
