/*
 * Holds total and unviewed notification counts plus an optional latest-unviewed timestamp.
 */
using System;

namespace Lanrovo.Mobile.Forms
{
    public class NotificationCounts
    {
        public int Notifications { get; set; }
        public int UnviewedNotifications { get; set; }
        public DateTime? LatestUnviewedNotification { get; set; }
    }
}
