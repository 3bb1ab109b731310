namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A theater as passed to the amenities page; it holds nothing beyond BasicTheater.
    /// </summary>
    public class Theater : BasicTheater
    {
    }
}
