namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A gift card registered to the customer; Name is the customer's own label for it.
    /// </summary>
    public class GiftCard
    {
        public string Name { get; set; }

        public string Number { get; set; }

        public decimal Balance { get; set; }
    }
}
