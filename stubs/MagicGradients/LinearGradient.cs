// Stand-in for the MagicGradients package (not served here): LinearGradient, an angle and Xamarin.Forms GradientStops.
using Xamarin.Forms;

namespace MagicGradients
{
    /// <summary>
    /// A linear gradient: its angle in degrees and its stops. The stops are Xamarin.Forms'
    /// own GradientStop (Color, float Offset), so this package adds no GradientStop of its own
    /// for a file that imports both namespaces to trip over.
    /// </summary>
    public class LinearGradient : BindableObject
    {
        public static readonly BindableProperty AngleProperty =
            BindableProperty.Create(nameof(Angle), typeof(double), typeof(LinearGradient), 0d);

        public double Angle
        {
            get => (double)GetValue(AngleProperty);
            set => SetValue(AngleProperty, value);
        }

        public GradientStopCollection Stops { get; } = new GradientStopCollection();
    }
}
