/*
 * One entry in a credits history: date, name, theater, movie, showtime, credit count, running
 * balance, and flags for refunds and concession purchases. MovieId alone is nullable; an unset
 * Showtime or TransactionDate reads as DateTime.MinValue.
 */
using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class CreditHistoryItem
    {
        public DateTime TransactionDate { get; set; }

        public string Name { get; set; }

        public int TheaterId { get; set; }

        public string MovieTitle { get; set; }

        public DateTime Showtime { get; set; }

        public int RunningBalance { get; set; }

        public int? MovieId { get; set; }

        public string TheaterName { get; set; }

        public string MovieImageUrl { get; set; }

        public int Credits { get; set; }

        public bool IsRefunded { get; set; }

        public bool IsConcessionPurchase { get; set; }

        public Lanrovo.Framework.Enums.Subscriptions.CreditItemType CreditItemType { get; set; }
    }
}
