namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Offer to add food delivered to the seat for a showtime the customer has tickets for.
    /// </summary>
    public class UpsellSiatPanel
    {
        public string Header { get; set; }

        public string OfferText { get; set; }

        public string UpsellPanelCTAText { get; set; }

        /// <summary>
        /// The ticket order the food order is attached to.
        /// </summary>
        public int PennyTransactionId { get; set; }

        public BasicTheater BasicTheater { get; set; }

        public ConfirmationShowtime ConfirmationShowtime { get; set; }
    }
}
