namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A device's push registration; CustomerId is null until someone signs in.
    /// </summary>
    public class MobileRegistration
    {
        public string DeviceId { get; set; }

        public int? CustomerId { get; set; }

        public int PlatformId { get; set; }

        public string PnsToken { get; set; }

        public float? Latitude { get; set; }

        public float? Longitude { get; set; }

        public bool EnablePushNotifications { get; set; }

        public string AppVersionNumber { get; set; }
    }
}
