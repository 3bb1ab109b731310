// Stand-in for the Xamarin.CommunityToolkit package (not served here): StatusBarEffect with the attached StatusBarStyle the app's XAML sets.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Effects
{
    /// <summary>The status bar style a page asks for. Kept only: there is no status bar here.</summary>
    public static class StatusBarEffect
    {
        public static readonly BindableProperty StatusBarStyleProperty =
            BindableProperty.CreateAttached("StatusBarStyle", typeof(StatusBarStyle), typeof(StatusBarEffect), StatusBarStyle.Default);

        public static StatusBarStyle GetStatusBarStyle(BindableObject bindable) => (StatusBarStyle)bindable.GetValue(StatusBarStyleProperty);

        public static void SetStatusBarStyle(BindableObject bindable, StatusBarStyle value) => bindable.SetValue(StatusBarStyleProperty, value);
    }

    public enum StatusBarStyle
    {
        Default,
        DarkContent
    }
}
