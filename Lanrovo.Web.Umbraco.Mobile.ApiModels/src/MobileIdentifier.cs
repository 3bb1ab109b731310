namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Identifies the caller of a CineMode call: always the device, plus the customer when signed in.
    /// </summary>
    public class MobileIdentifier
    {
        public string DeviceId { get; set; }

        public int? CustomerId { get; set; }
    }
}
