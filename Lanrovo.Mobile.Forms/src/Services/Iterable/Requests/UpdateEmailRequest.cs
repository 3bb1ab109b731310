using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.Services.Iterable.Requests
{
    #region Public Class UpdateEmailRequest

    /// <summary>
    /// Body of api/users/updateEmail. The user is found by the current user id.
    /// </summary>
    public class UpdateEmailRequest
    {
        [JsonProperty(PropertyName = "currentUserId")]
        public string CurrentUserId { get; set; }

        [JsonProperty(PropertyName = "newEmail")]
        public string NewEmail { get; set; }
    }

    #endregion
}
