/*
 * Compact summary of a concession order that implements IConfirmationMini; ConfirmationMinis keeps
 * these in their own list. Items are flattened into ConcessionsString and a single
 * ConcessionItemImageUrl, instead of ConcessionConfirmation's ConcessionItems list. IsRefund is a
 * stored flag and is not computed from payments.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels.Interfaces;
using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class ConcessionConfirmationMini : IConfirmationMini
    {
        #region legacy soap mapped properties
        /// <summary>
        /// Stored as a long, while the other identifiers here are int.
        /// </summary>
        public long Confirmation { get; set; }

        public string Email { get; set; }

        public string OrderNumber { get; set; }
        #endregion
        #region common props

        public string TheaterName { get; set; }

        public int TheaterId { get; set; }

        public string Title { get; set; }

        public bool IsRefund { get; set; }
        #endregion

        #region concession only properties
        public string MovieImageUrl { get; set; }

        public string MovieStillLargeImageUrl { get; set; }

        public DateTime StartTime { get; set; }

        public int ShowTimeId { get; set; }

        public string ConcessionItemImageUrl { get; set; }

        public string ConcessionInstructionHeader { get; set; }

        public string ConcessionInstruction { get; set; }

        public decimal ConcessionsDeliveryFee { get; set; }

        public string ConcessionFulfillmentMessage { get; set; }

        public string ConcessionDeliveryMessage { get; set; }

        public string ConcessionsString { get; set; }

        public int FulFillmentTypeId { get; set; }

        /// <summary>
        /// The DateTime fields are non-nullable, so unset values read as DateTime.MinValue.
        /// </summary>
        public DateTime PickupTime { get; set; }

        public DateTime TransactionDate { get; set; }
        #endregion
    }
}
