namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Result of CustomerClient.TodayConfirmationsAsync; nothing reads its contents.
    /// </summary>
    public class TodayConfirmations
    {
    }
}
