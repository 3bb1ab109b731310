using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One group of a grouped watch list.
    /// </summary>
    public class WatchListGroup
    {
        public WatchListGroup()
        {
            WatchListItems = new List<MovieMetaData>();
        }

        /// <summary>
        /// The group's heading, such as "Now Playing Near You".
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// A line under the heading.
        /// </summary>
        public string GroupDesc { get; set; }

        public List<MovieMetaData> WatchListItems { get; set; }
    }
}
