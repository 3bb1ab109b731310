/*
 * Builds a one-line debug trace of a view and its BindingContext and sends it to the
 * container-resolved tracer, tagged with the view's type name.
 */
using System.Diagnostics;
using Autofac;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Utilities
{
    public static class DebugViewExtensions
    {
        /// <summary>
        /// Prints information about the given view's BindingContext using a DEBUG logging facility.
        /// </summary>
        /// <param name="view">the view whose BindingContext you want to dump</param>
        [Conditional("DEBUG")]
        public static void TraceBindingContext(this Xamarin.Forms.View view)
        {
            // Because of the Conditional attribute, calls to this method are removed from
            // non-DEBUG builds, so this lookup runs only in debug.
            var tracer = App.Current.Container.Resolve<ITalvabexTracer>();
            string msg = $"this={view.GetHashCode():X}";
            if (view.BindingContext != null)
            {
                msg += $", BindingContext={view.BindingContext.GetType().Name}";
                if (view.BindingContext is TalvabexViewModel vm)
                {
                    // Falls back to the help text when the header text is null or empty.
                    string tryAgainText = !string.IsNullOrEmpty(vm.TryAgainHeaderText) ? vm.TryAgainHeaderText : vm.TryAgainHelpText;

                    msg += $", try again=\"{tryAgainText}\"";
                }
            }
            else
            {
                msg += ", BindingContext=null";
            }

            tracer.TraceDebug($"{view.GetType().Name}", msg);
        }
    }
}
