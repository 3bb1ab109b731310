/*
 * Two string parameters, both null until the caller sets them.
 */
namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class AvailabiltyParameters
    {
        public string Parameter1 { get; set; }
        public string Parameter2 { get; set; }
    }
}
