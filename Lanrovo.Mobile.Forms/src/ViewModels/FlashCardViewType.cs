namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// When a flash card is shown: after a new install, after an app upgrade, or after either.
    /// </summary>
    public enum FlashCardViewType
    {
        NewInstallOnly,
        AppUpgradeOnly,
        NewInstallOrAppUpgrade
    }
}
