namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// The tab that Movie Rewards History opens on: Points is tab 0, Credits tab 1.
    /// </summary>
    public enum DefaultPanel
    {
        Points,
        Credits
    }
}
