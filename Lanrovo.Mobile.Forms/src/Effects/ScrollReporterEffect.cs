/*
 * Xamarin.Forms routing effect that resolves by its effect ID to a platform implementation; a
 * caller passes each vertical offset to OnScrollChanged, which raises ScrollChanged with it
 * wrapped in ScrollEventArgs.
 */
using System;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Effects
{
    public class ScrollReporterEffect : RoutingEffect
    {
        public ScrollReporterEffect() : base("Talvabex.ScrollReporterEffect")
        {

        }

        public event Action<object, ScrollEventArgs> ScrollChanged;

        public void OnScrollChanged(object sender, ScrollEventArgs e)
        {
            // With no subscribers, the null-conditional call does nothing.
            ScrollChanged?.Invoke(sender, e);
        }


        public class ScrollEventArgs : EventArgs
        {
            public double ScrollY { get; set; }

            public ScrollEventArgs(double ScrollY)
            {
                this.ScrollY = ScrollY;
            }
        }
    }
}
