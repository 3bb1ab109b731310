using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.Services.Iterable.Requests
{
    #region Public Class DisableDeviceRequest

    /// <summary>
    /// Body of api/users/disableDevice. A null email is left out, so the body carries only the
    /// token.
    /// </summary>
    public class DisableDeviceRequest
    {
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        [JsonProperty(PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }
    }

    #endregion
}
