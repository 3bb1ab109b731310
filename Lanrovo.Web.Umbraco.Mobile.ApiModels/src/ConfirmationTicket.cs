/*
 * One ticket line with quantity, type, seat, current and original prices, and a discount
 * description; both prices are nullable decimals.
 */
namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class ConfirmationTicket
    {
        public int Quantity { get; set; }

        public string TicketType { get; set; }

        public string Seat { get; set; }

        public decimal? TicketPrice { get; set; }

        public decimal? OriginalTicketPrice { get; set; }

        public string DiscountPriceDescription { get; set; }
    }
}
