using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A customer's watch list split into groups.
    /// </summary>
    public class WatchListModel
    {
        public WatchListModel()
        {
            WatchListGroups = new List<WatchListGroup>();
        }

        public List<WatchListGroup> WatchListGroups { get; set; }
    }
}
