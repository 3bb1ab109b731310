namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// The price of one ticket type; the ids identify the product on the purchase page.
    /// </summary>
    public class TicketPricev2
    {
        public string Name { get; set; }

        public decimal OriginalPrice { get; set; }

        /// <summary>
        /// Null when the ticket type is not discounted.
        /// </summary>
        public decimal? DiscountPrice { get; set; }

        public int ProductId { get; set; }

        public int VariantId { get; set; }

        public int CatalogId { get; set; }
    }
}
