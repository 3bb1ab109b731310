using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.Services.Iterable.Requests
{
    #region Public Class TrackPushOpenRequest

    /// <summary>
    /// Body of api/events/trackPushOpen: the user plus the campaign, template and message of
    /// the opened push.
    /// </summary>
    public class TrackPushOpenRequest
    {
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "campaignId")]
        public int CampaignId { get; set; }

        [JsonProperty(PropertyName = "templateId")]
        public int TemplateId { get; set; }

        [JsonProperty(PropertyName = "messageId")]
        public string MessageId { get; set; }
    }

    #endregion
}
