/*
 * Wraps a remote notification in a new notification view model created against the given Autofac
 * lifetime scope, with the notification assigned through an object initializer after construction.
 */
using Lanrovo.Mobile.Forms;
using Autofac;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Utilities;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public static class LanrovoNotificationViewModelExtensions
    {
		public static LanrovoNotificationViewModel ToLanrovoNotificationViewModel(this LanrovoRemoteNotification notification, ILifetimeScope scope) => new LanrovoNotificationViewModel(scope)
        {
            LanrovoNotification = notification
        };
    }
}
