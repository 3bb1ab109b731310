namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Kind of a row in the test file manager's list.
    /// </summary>
    public enum FileEntryType
    {
        File,
        Directory
    }
}
