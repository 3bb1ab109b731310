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

        public List<MovieMetaData> WatchListItems { get; set; }
    }
}
