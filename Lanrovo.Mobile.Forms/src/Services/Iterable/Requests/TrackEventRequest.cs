using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lanrovo.Mobile.Forms.Services.Iterable.Requests
{
    #region Public Class TrackEventRequest

    /// <summary>
    /// Body of api/events/track. No user id is sent; null data fields are left out.
    /// </summary>
    public class TrackEventRequest
    {
        [JsonProperty(PropertyName = "eventName")]
        public string EventName { get; set; }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "dataFields", NullValueHandling = NullValueHandling.Ignore)]
        public JObject DataFields { get; set; }
    }

    #endregion
}
