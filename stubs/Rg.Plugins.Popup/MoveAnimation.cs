// Stand-in for the Rg.Plugins.Popup package (not served here): MoveAnimation, the slide a popup page names in XAML.
namespace Rg.Plugins.Popup.Animations
{
    /// <summary>Where a popup slides in from and out to. Kept only: nothing animates here.</summary>
    public class MoveAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }

        public MoveAnimationOptions PositionOut { get; set; }
    }

    public enum MoveAnimationOptions
    {
        Bottom
    }
}
