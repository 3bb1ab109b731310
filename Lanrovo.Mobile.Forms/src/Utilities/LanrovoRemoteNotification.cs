using System;

namespace Lanrovo.Mobile.Forms.Utilities
{
    /// <summary>
    /// A push notification as the app keeps it in its inbox.
    /// </summary>
    public class LanrovoRemoteNotification
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string ImageResourceName { get; set; }
        public string NavigationUrl { get; set; }
        public string AttachmentUrl { get; set; }
        public string Category { get; set; }
        public string CTA_Default_Text { get; set; }
        public string SourceMessageId { get; set; }
        public string ShowdateString { get; set; }
        public string UTM_Source { get; set; }
        public string UTM_Medium { get; set; }
        public string UTM_Campaign { get; set; }
        public string UTM_Term { get; set; }
        public string UTM_Content { get; set; }
        public int CampaignId { get; set; }
        public int TemplateId { get; set; }
        public int MovieId { get; set; }
        public int TrailerId { get; set; }

        /// <summary>
        /// UTC time the notification arrived; Viewed is null until the customer opens it.
        /// </summary>
        public DateTime Received { get; set; }
        public DateTime? Viewed { get; set; }
    }
}
