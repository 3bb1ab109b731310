namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Texts of the special-event section on a ticket confirmation.
    /// </summary>
    public class SpecialEvent
    {
        public string Title { get; set; }

        public string Body { get; set; }

        public string CTAText { get; set; }

        public string SpecialEventBackgroundImage { get; set; }
    }
}
