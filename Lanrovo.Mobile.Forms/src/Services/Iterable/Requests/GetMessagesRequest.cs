using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.Services.Iterable.Requests
{
    #region Public Class GetMessagesRequest

    /// <summary>
    /// Arguments of api/inApp/getMessages. It is a GET, so IterableServiceClient puts UserId and
    /// Count in the query string; no body is sent.
    /// </summary>
    public class GetMessagesRequest
    {
        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "count")]
        public int Count { get; set; }
    }

    #endregion
}
