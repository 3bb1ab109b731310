using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A device remembered for two-factor sign-in.
    /// </summary>
    public class VerifiedDevice
    {
        public string DeviceId { get; set; }

        public string DeviceName { get; set; }

        public DateTime LastLogin { get; set; }
    }
}
