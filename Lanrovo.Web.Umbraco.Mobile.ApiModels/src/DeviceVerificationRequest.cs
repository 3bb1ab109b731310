using Lanrovo.Framework.Enums.Customer;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A two-factor code to check. DeviceId and DeviceName are set only when RememberDevice is true.
    /// </summary>
    public class DeviceVerificationRequest
    {
        public int CustomerId { get; set; }

        public string Code { get; set; }

        public bool RememberDevice { get; set; }

        public MfaCodeProvider Provider { get; set; }

        public string DeviceId { get; set; }

        public string DeviceName { get; set; }
    }
}
