namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// The special-event pass bought with a ticket order.
    /// </summary>
    public class SpecialEventConfirmation
    {
        public CustomerSpecialEventInfo CustomerSpecialEventInfo { get; set; }
    }
}
