using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.Services.Iterable.Requests
{
    #region Public Class InAppMessageRequest

    /// <summary>
    /// What every in-app message event names: the user and the message.
    /// </summary>
    public abstract class InAppMessageRequest
    {
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "messageId")]
        public string MessageId { get; set; }
    }

    #endregion

    #region Public Class TrackInAppMessageOpenRequest

    /// <summary>
    /// Body of api/events/trackInAppOpen.
    /// </summary>
    public class TrackInAppMessageOpenRequest : InAppMessageRequest
    {
    }

    #endregion

    #region Public Class TrackInAppMessageClickRequest

    /// <summary>
    /// Body of api/events/trackInAppClick, with the tapped url.
    /// </summary>
    public class TrackInAppMessageClickRequest : InAppMessageRequest
    {
        [JsonProperty(PropertyName = "clickedUrl")]
        public string ClickedUrl { get; set; }
    }

    #endregion

    #region Public Class TrackInAppMessageCloseRequest

    /// <summary>
    /// Body of api/events/trackInAppClose, with how the message was closed.
    /// </summary>
    public class TrackInAppMessageCloseRequest : InAppMessageRequest
    {
        [JsonProperty(PropertyName = "closeAction")]
        public string CloseAction { get; set; }
    }

    #endregion

    #region Public Class InAppConsumeRequest

    /// <summary>
    /// Body of api/events/inAppConsume, which removes the message from the user's queue.
    /// </summary>
    public class InAppConsumeRequest : InAppMessageRequest
    {
        [JsonProperty(PropertyName = "deleteAction")]
        public string DeleteAction { get; set; }
    }

    #endregion
}
