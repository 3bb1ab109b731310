using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Iterable;
using Lanrovo.Mobile.Forms.Utilities;
using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms
{
    /// <summary>
    /// The notifications inbox, kept in data/notifications.json: newest first, viewed marks, the
    /// app icon badge, and the open and click events reported for each notification.
    /// </summary>
    public class NotificationsMgr
    {
        public enum NoficationEvent
        {
            NotificationViewed
        }

        private const string DataDir = "data";
        private const string NotificationsFilename = "notifications.json";
        private const int ExpirationDays = 30;

        public static NotificationsMgr Instance { get; } = new NotificationsMgr();

        public event EventHandler<LanrovoRemoteNotification> NotificationReceived;
        public event EventHandler<LanrovoRemoteNotification> NotificationDeleted;
        public event EventHandler<NotificationCounts> NotificationCountsChanged;

        private static IFileHandler FileHandler => App.Current.Container.Resolve<IFileHandler>();

        public List<LanrovoRemoteNotification> GetNotifications()
        {
            try
            {
                if (FileHandler.FileExists(DataDir, NotificationsFilename))
                {
                    return JsonConvert.DeserializeObject<List<LanrovoRemoteNotification>>(FileHandler.ReadAllText(DataDir, NotificationsFilename))
                        .OrderByDescending(x => x.Received).ToList();
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                FileHandler.DeleteFile(DataDir, NotificationsFilename);
            }
            return new List<LanrovoRemoteNotification>();
        }

        private void Save(List<LanrovoRemoteNotification> notifications)
        {
            FileHandler.WriteAllText(DataDir, NotificationsFilename, JsonConvert.SerializeObject(notifications));
            UpdateAppIconBadgeCount(null);
        }

        /// <summary>
        /// Adds a notification that arrived on the device; the same id is kept once.
        /// </summary>
        public void AddNotification(LanrovoRemoteNotification notification)
        {
            var notifications = GetNotifications();
            if (notifications.Any(x => x.Id == notification.Id))
                return;
            notifications.Insert(0, notification);
            Save(notifications);
            NotificationReceived?.Invoke(this, notification);
        }

        public void DeleteNotification(LanrovoRemoteNotification notification)
        {
            var notifications = GetNotifications();
            notifications.RemoveAll(x => x.Id == notification.Id);
            Save(notifications);
            NotificationDeleted?.Invoke(this, notification);
        }

        public void DeleteExpiredNotifications()
        {
            foreach (var notification in GetNotifications().Where(x => x.Received < DateTime.UtcNow.AddDays(-ExpirationDays)))
            {
                DeleteNotification(notification);
            }
        }

        public void MarkNotificationViewed(LanrovoRemoteNotification notification, string eventName, string eventLocation)
        {
            SilentMarkNotificationViewed(notification);
            ReportNotificationEvent(notification, NoficationEvent.NotificationViewed, eventName, eventLocation);
        }

        public void SilentMarkNotificationViewed(LanrovoRemoteNotification notification)
        {
            notification.Viewed ??= DateTime.UtcNow;
            var notifications = GetNotifications();
            foreach (var stored in notifications.Where(x => x.Id == notification.Id))
            {
                stored.Viewed ??= notification.Viewed;
            }
            Save(notifications);
        }

        public void ReportNotificationEvent(LanrovoRemoteNotification notification, NoficationEvent notificationEvent, string tag, string eventLocation)
        {
            MobileApp.Instance.MobileAnalytics?.MeasureEvent(AnalyticsEventIds.NotificationViewed, new Dictionary<string, string>
            {
                { "notification_id", notification.Id },
                { "tag", tag },
                { "location", eventLocation }
            });
        }

        public Task TrackClickThruAsync(LanrovoRemoteNotification notification)
        {
            return App.Current.Container.Resolve<IIterable>().TrackPushOpenAsync(Account.Instance.Customer, notification);
        }

        /// <summary>
        /// Shows the unviewed count on the app icon, or the given count.
        /// </summary>
        public void UpdateAppIconBadgeCount(int? badgeCount)
        {
            var notifications = GetNotifications();
            var counts = new NotificationCounts
            {
                Notifications = notifications.Count,
                UnviewedNotifications = notifications.Count(x => !x.Viewed.HasValue),
                LatestUnviewedNotification = notifications.Where(x => !x.Viewed.HasValue).Select(x => (DateTime?)x.Received).FirstOrDefault()
            };
            App.Current.Container.ResolveOptional<IPushNotificationHelper>()?.SetAppIconBadgeCount(badgeCount ?? counts.UnviewedNotifications);
            NotificationCountsChanged?.Invoke(this, counts);
        }

        /// <summary>
        /// For testing: one notification of each age the inbox shows (minutes, hours, days, a year).
        /// </summary>
        public void GenerateAgedMockNotifications()
        {
            foreach (var age in new[] { TimeSpan.FromMinutes(5), TimeSpan.FromHours(3), TimeSpan.FromDays(4), TimeSpan.FromDays(400) })
            {
                AddNotification(new LanrovoRemoteNotification
                {
                    Id = Guid.NewGuid().ToString("N"),
                    Title = $"Mock notification ({age.TotalHours:0} h old)",
                    Message = "A notification generated for testing.",
                    Category = "Info",
                    Received = DateTime.UtcNow - age
                });
            }
        }
    }
}
