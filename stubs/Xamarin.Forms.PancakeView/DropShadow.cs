// Stand-in for the Xamarin.Forms.PancakeView package (not served here): DropShadow, the shadow settings of a PancakeView.
namespace Xamarin.Forms.PancakeView
{
    /// <summary>A shadow's look; kept only.</summary>
    public class DropShadow
    {
        public float Opacity { get; set; }

        public Point Offset { get; set; }

        public Color Color { get; set; }
    }
}
