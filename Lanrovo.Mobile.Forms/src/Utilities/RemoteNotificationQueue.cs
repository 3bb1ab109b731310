/*
 * Keeps remote notifications in first-in, first-out order for IRemoteNotificationQueue consumers.
 */
using System.Collections.Generic;
using Lanrovo.Mobile.Forms.Services;

namespace Lanrovo.Mobile.Forms.Utilities
{
    public class RemoteNotificationQueue : IRemoteNotificationQueue
    {
        public Queue<LanrovoRemoteNotification> RemoteNotifications { get; set; }

        public RemoteNotificationQueue()
        {
            // Starts empty; the public setter lets callers replace the whole queue.
            RemoteNotifications = new Queue<LanrovoRemoteNotification>();
        }

        public void AddToQueue(LanrovoRemoteNotification notification)
        {
            RemoteNotifications.Enqueue(notification);
        }

        public LanrovoRemoteNotification RemoveFromQueue()
        {
            // Queue.Dequeue throws InvalidOperationException when empty, so check
            // RemoteNotifications.Count before calling.
            return RemoteNotifications.Dequeue();
        }
    }
}
