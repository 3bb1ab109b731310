using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.Services.Iterable.Requests
{
    #region Public Class TrackInAppMessageOpenRequest

    /// <summary>
    /// Body of api/events/trackInAppOpen.
    /// </summary>
    public class TrackInAppMessageOpenRequest
    {
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "messageId")]
        public string MessageId { get; set; }
    }

    #endregion

    #region Public Class TrackInAppMessageClickRequest

    /// <summary>
    /// Body of api/events/trackInAppClick, with the tapped url.
    /// </summary>
    public class TrackInAppMessageClickRequest
    {
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "messageId")]
        public string MessageId { get; set; }

        [JsonProperty(PropertyName = "clickedUrl")]
        public string ClickedUrl { get; set; }
    }

    #endregion

    #region Public Class TrackInAppMessageCloseRequest

    /// <summary>
    /// Body of api/events/trackInAppClose, with how the message was closed.
    /// </summary>
    public class TrackInAppMessageCloseRequest
    {
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "messageId")]
        public string MessageId { get; set; }

        [JsonProperty(PropertyName = "closeAction")]
        public string CloseAction { get; set; }
    }

    #endregion

    #region Public Class InAppConsumeRequest

    /// <summary>
    /// Body of api/events/inAppConsume, which removes the message from the user's queue.
    /// </summary>
    public class InAppConsumeRequest
    {
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "messageId")]
        public string MessageId { get; set; }

        [JsonProperty(PropertyName = "deleteAction")]
        public string DeleteAction { get; set; }
    }

    #endregion
}
