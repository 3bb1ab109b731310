using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.Services.Iterable.Requests
{
    #region Public Class RegisterDeviceRequest

    /// <summary>
    /// Body of api/users/registerDeviceToken. JSON names come from the attributes.
    /// </summary>
    public class RegisterDeviceRequest
    {
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        /// <summary>
        /// True makes Iterable find the user by userId rather than by email.
        /// </summary>
        [JsonProperty(PropertyName = "preferUserId")]
        public bool PreferUserId { get; set; }

        [JsonProperty(PropertyName = "device")]
        public Device Device { get; set; }
    }

    #endregion

    #region Public Class Device

    /// <summary>
    /// The device part of a registration: push token, "GCM"/"APNS"/"APNS_SANDBOX" and the app's
    /// bundle or package name.
    /// </summary>
    public class Device
    {
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        [JsonProperty(PropertyName = "platform")]
        public string Platform { get; set; }

        [JsonProperty(PropertyName = "applicationName")]
        public string ApplicationName { get; set; }
    }

    #endregion
}
