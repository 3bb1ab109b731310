/*
 * A customer's passes for one special event: event id and name, string ProductId, image, pass
 * quantity and theater.
 */
namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class CustomerSpecialEventInfo
    {
        public int SpecialEventId { get; set; }

        public string SpecialEventName { get; set; }

        public string ProductId { get; set; }

        public string ImageUrl { get; set; }

        public int PassQuantity { get; set; }

        public string TheaterName { get; set; }
    }
}
