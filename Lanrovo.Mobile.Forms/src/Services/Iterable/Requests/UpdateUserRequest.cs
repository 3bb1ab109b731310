using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.Services.Iterable.Requests
{
    #region Public Class UpdateUserRequest

    /// <summary>
    /// Body of api/users/update. The custom fields are sent as Iterable's dataFields.
    /// </summary>
    public class UpdateUserRequest
    {
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "preferUserId")]
        public bool PreferUserId { get; set; }

        [JsonProperty(PropertyName = "dataFields")]
        public UserCustomFields CustomFields { get; set; }
    }

    #endregion

    #region Public Class UserCustomFields

    /// <summary>
    /// The user fields the app keeps in Iterable.
    /// </summary>
    public class UserCustomFields
    {
        [JsonProperty(PropertyName = "appActivityOptOut")]
        public bool AppActivityOptOut { get; set; }
    }

    #endregion
}
