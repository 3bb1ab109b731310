// Stand-in for the MagicGradients package (not served here): GradientView as a plain View that holds its gradients.
using Xamarin.Forms;

namespace MagicGradients
{
    /// <summary>A view painted with GradientSource. The gradients are kept; nothing is painted here.</summary>
    public class GradientView : View
    {
        public static readonly BindableProperty GradientSourceProperty =
            BindableProperty.Create(nameof(GradientSource), typeof(GradientCollection), typeof(GradientView));

        public GradientCollection GradientSource
        {
            get => (GradientCollection)GetValue(GradientSourceProperty);
            set => SetValue(GradientSourceProperty, value);
        }
    }
}
