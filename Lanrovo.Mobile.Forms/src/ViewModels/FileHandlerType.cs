namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Which file store the test file manager browses: the isolated app store or the local one.
    /// </summary>
    public enum FileHandlerType
    {
        Isolated,
        Local
    }
}
