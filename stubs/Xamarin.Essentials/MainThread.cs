// Stand-in for Xamarin.Essentials.MainThread: posts to the host's main loop (Xamarin.Forms' Device), or runs inline when there is none.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (HostLoopIsSet)
                Device.BeginInvokeOnMainThread(action);
            else
                action();
        }

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            if (HostLoopIsSet)
                return Device.InvokeOnMainThreadAsync(action);
            action();
            return Task.CompletedTask;
        }

        // Device.PlatformServices throws until the host sets it.
        static bool HostLoopIsSet
        {
            get
            {
                try
                {
                    return Device.PlatformServices != null;
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
            }
        }
    }
}
