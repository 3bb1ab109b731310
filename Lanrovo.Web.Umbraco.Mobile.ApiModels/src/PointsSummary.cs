using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A customer's point balance with pending and soon-expiring points; Rules starts empty.
    /// </summary>
    public class PointsSummary
    {
        public PointsSummary()
        {
            Rules = new List<string>();
        }

        public int PointBalance { get; set; }

        public int PendingPoints { get; set; }

        public string PendingPointsMessage { get; set; }

        public int ExpiringPoints { get; set; }

        public string ExpiringPointsMessage { get; set; }

        public List<string> Rules { get; set; }
    }
}
