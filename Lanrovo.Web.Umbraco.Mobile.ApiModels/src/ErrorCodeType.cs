namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    // Numbering assumed (the server's is not in these files); starts at 1 so an unset code matches neither.
    public enum ErrorCodeType
    {
        DataValidation = 1,
        AccountLocked = 2
    }
}
