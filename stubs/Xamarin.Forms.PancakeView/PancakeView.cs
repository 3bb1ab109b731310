// Stand-in for the Xamarin.Forms.PancakeView package (not served here): PancakeView as a plain ContentView with the corner, shadow and border the app sets.
using Xamarin.Forms;

namespace Xamarin.Forms.PancakeView
{
    /// <summary>
    /// A ContentView whose rounded corners, shadow and border are kept, not drawn. Border holds a
    /// Color, because the app gives it a colour resource ("cardBackgroundColor") and a
    /// platform colour.
    /// </summary>
    public class PancakeView : ContentView
    {
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(PancakeView), default(CornerRadius));

        public static readonly BindableProperty ShadowProperty =
            BindableProperty.Create(nameof(Shadow), typeof(DropShadow), typeof(PancakeView));

        public static readonly BindableProperty BorderProperty =
            BindableProperty.Create(nameof(Border), typeof(Color), typeof(PancakeView), Color.Default);

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public DropShadow Shadow
        {
            get => (DropShadow)GetValue(ShadowProperty);
            set => SetValue(ShadowProperty, value);
        }

        public Color Border
        {
            get => (Color)GetValue(BorderProperty);
            set => SetValue(BorderProperty, value);
        }
    }
}
