/*
 * Contract exposing a settable first-in, first-out Queue of remote notifications, alongside
 * methods to add notifications and take them out.
 */
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;
using Lanrovo.Mobile.Forms.Utilities;
namespace Lanrovo.Mobile.Forms.Services {
    public interface IRemoteNotificationQueue {
        Queue<LanrovoRemoteNotification> RemoteNotifications { get; set; }

        void AddToQueue(LanrovoRemoteNotification notification);

        LanrovoRemoteNotification RemoveFromQueue();
    }
}
