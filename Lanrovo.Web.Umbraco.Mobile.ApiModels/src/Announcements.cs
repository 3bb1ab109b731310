/*
 * A header title and image with a list of announcements, each a title plus benefit strings;
 * AnnouncementList starts empty, but each ProgramBenefits starts null.
 */
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class Announcement
    {
        public string Title { get; set; }
        public List<string> ProgramBenefits { get; set; }
    }

    public class Announcements
    {
        public string HeaderTitle { get; set; }
        public string ImageUrl { get; set; }
        public List<Announcement> AnnouncementList { get; set; }

        public Announcements()
        {
            AnnouncementList = new List<Announcement>();
        }
    }
}
