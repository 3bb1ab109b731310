// Stand-in for the XFShimmerLayout package (not served here): ShimmerLayout as a plain ContentView showing its PackedView.
using Xamarin.Forms;

namespace XFShimmerLayout.Controls
{
    /// <summary>
    /// Shows PackedView as its content. The shimmer (angle, colours, gradient size, whether it
    /// runs) is kept only.
    /// </summary>
    public class ShimmerLayout : ContentView
    {
        public static readonly BindableProperty PackedViewProperty =
            BindableProperty.Create(nameof(PackedView), typeof(View), typeof(ShimmerLayout), propertyChanged: OnPackedViewChanged);

        public static readonly BindableProperty AngleProperty =
            BindableProperty.Create(nameof(Angle), typeof(double), typeof(ShimmerLayout), 0d);

        public static readonly BindableProperty BackgroundGradientColorProperty =
            BindableProperty.Create(nameof(BackgroundGradientColor), typeof(Color), typeof(ShimmerLayout), Color.Default);

        public static readonly BindableProperty ForegroundGradientColorProperty =
            BindableProperty.Create(nameof(ForegroundGradientColor), typeof(Color), typeof(ShimmerLayout), Color.Default);

        public static readonly BindableProperty GradientSizeProperty =
            BindableProperty.Create(nameof(GradientSize), typeof(double), typeof(ShimmerLayout), 0d);

        public static readonly BindableProperty IsLoadingProperty =
            BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(ShimmerLayout), false);

        public View PackedView
        {
            get => (View)GetValue(PackedViewProperty);
            set => SetValue(PackedViewProperty, value);
        }

        public double Angle
        {
            get => (double)GetValue(AngleProperty);
            set => SetValue(AngleProperty, value);
        }

        public Color BackgroundGradientColor
        {
            get => (Color)GetValue(BackgroundGradientColorProperty);
            set => SetValue(BackgroundGradientColorProperty, value);
        }

        public Color ForegroundGradientColor
        {
            get => (Color)GetValue(ForegroundGradientColorProperty);
            set => SetValue(ForegroundGradientColorProperty, value);
        }

        public double GradientSize
        {
            get => (double)GetValue(GradientSizeProperty);
            set => SetValue(GradientSizeProperty, value);
        }

        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }

        private static void OnPackedViewChanged(BindableObject bindable, object oldValue, object newValue)
            => ((ShimmerLayout)bindable).Content = (View)newValue;
    }
}
