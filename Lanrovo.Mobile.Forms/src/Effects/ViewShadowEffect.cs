/*
 * Xamarin.Forms routing effect, resolved by its effect ID, carrying drop-shadow settings as plain
 * settable properties that the constructor seeds with defaults.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Effects
{
    public class ViewShadowEffect : RoutingEffect
    {
        public float Radius { get; set; }

        public Color Color { get; set; }

        public float DistanceX { get; set; }

        public float DistanceY { get; set; }

        public float Elevation { get; set; }

        public float TranslationZ { get; set; }

        public ViewShadowEffect() : base("Talvabex.DropShadowEffect")
        {
            Radius = 6.0f;
            // The default offset points straight down: zero horizontally, six vertically.
            DistanceX = 0.0f;
            DistanceY = 6.0f;
            Color = Color.Black;
            Elevation = 14.0f;
            TranslationZ = 9.0f;
        }
    }
}
