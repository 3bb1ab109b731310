using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// How many points expire next and when; PointsExpirationRules starts empty.
    /// </summary>
    public class PointsExpirationInfo
    {
        public PointsExpirationInfo()
        {
            PointsExpirationRules = new List<string>();
        }

        public DateTime ExpirationDate { get; set; }

        public int PointsToExpire { get; set; }

        public List<string> PointsExpirationRules { get; set; }
    }
}
