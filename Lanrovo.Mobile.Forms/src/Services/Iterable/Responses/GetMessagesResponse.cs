using System.Collections.Generic;
using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.Services.Iterable.Responses
{
    #region Public Class GetMessagesResponse

    /// <summary>
    /// Reply of api/inApp/getMessages. Iterable.GetMessages returns an empty one when the call
    /// fails.
    /// </summary>
    public class GetMessagesResponse
    {
        [JsonProperty(PropertyName = "inAppMessages")]
        public List<Message> InAppMessages { get; set; } = new List<Message>();
    }

    #endregion
}
