using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.Services.Iterable
{
    // These types sit in Services.Iterable, not in Iterable.Responses: IIterable.cs and
    // Iterable.cs import both Iterable.Responses and ApiModels, and ApiModels has its own
    // Message, so a Responses.Message would be ambiguous there. The enclosing namespace wins.

    #region Public Class Message

    /// <summary>
    /// An Iterable in-app message as getMessages returns it.
    /// </summary>
    public class Message
    {
        [JsonProperty(PropertyName = "messageId")]
        public string MessageId { get; set; }

        [JsonProperty(PropertyName = "content")]
        public MessageContent Content { get; set; }

        /// <summary>
        /// The campaign's free-form custom payload.
        /// </summary>
        [JsonProperty(PropertyName = "customPayload")]
        public MessageCustomPayload CustomPayload { get; set; }

        [JsonProperty(PropertyName = "read")]
        public bool Read { get; set; }
    }

    #endregion

    #region Public Class MessageContent

    /// <summary>
    /// The message body (HTML) and how it is laid out on screen.
    /// </summary>
    public class MessageContent
    {
        [JsonProperty(PropertyName = "html")]
        public string Html { get; set; }

        [JsonProperty(PropertyName = "inAppDisplaySettings")]
        public DisplaySettings DisplaySettings { get; set; }
    }

    #endregion

    #region Public Class DisplaySettings

    /// <summary>
    /// Iterable's inAppDisplaySettings (padding, background). No field is read yet.
    /// </summary>
    public class DisplaySettings
    {
    }

    #endregion

    #region Public Class MessageCustomPayload

    /// <summary>
    /// The app's keys in a message's custom payload.
    /// </summary>
    public class MessageCustomPayload
    {
        /// <summary>
        /// The page the message belongs to; null means Home.
        /// </summary>
        [JsonProperty(PropertyName = "pageName")]
        public string PageName { get; set; }
    }

    #endregion
}
