/*
 * One bulletin: its type, texts, call-to-action button, id and publish date. MaxViews and
 * IsDismissable are plain values; no logic here enforces them.
 */
using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class Bulletin
    {
        public BulletinType Type { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string CTAButtonText { get; set; }
        public string CTAButtonLinkUrl { get; set; }
        public int Id { get; set; }
        public DateTime LastPublishedDate { get; set; }
        public int MaxViews { get; set; }
        public bool IsDismissable { get; set; }
    }
}
