using Lanrovo.Framework.Enums.Loyalty;
using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Points a customer earned in one transaction.
    /// </summary>
    public class LoyaltyAccumulation
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public DateTime Date { get; set; }

        public int Points { get; set; }

        public AccumulationType Type { get; set; }

        public AddLoyaltyPointsResultType ResultCode { get; set; }

        public LoyaltyResultMessage LoyaltyResultMessage { get; set; }

        /// <summary>
        /// Null when the points were not earned at a theater.
        /// </summary>
        public int? TheaterId { get; set; }

        public string TheaterName { get; set; }

        public string MovieImageUrl { get; set; }

        public bool IsPending { get; set; }

        public bool IsRefunded { get; set; }
    }
}
