using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Effects
{
    /// <summary>
    /// Borderless entry effect.
    /// </summary>
    public class BorderlessEntryEffect : RoutingEffect
    {
        /// <summary>
        /// Performs Borderless Entry Effect
        /// </summary>
        public BorderlessEntryEffect() : base("Talvabex.BorderlessEntryEffect")
        {
        }

        /// <summary>
        /// Performs Borderless Entry Effect
        /// </summary>
        public const string TalvabexEntryEffectId = "Talvabex.BorderlessEntryEffect";
    }
}
