/*
 * Describes one page-tracking event. The event name defaults to page_view and Attributes starts
 * empty, so entries can be added without a null check.
 */
using System.Collections.Generic;

namespace Lanrovo.Mobile.Forms.Models.Teal
{
    public class TealiumPageEvent
    {
        public string ViewModelName { get; set; }

        public string EventToTrackName { get; set; } = "page_view";

        public string PageName { get; set; }

        public string PageType { get; set; }

        public Dictionary<string, object> Attributes { get; set; } = new Dictionary<string, object>();
    }
}
