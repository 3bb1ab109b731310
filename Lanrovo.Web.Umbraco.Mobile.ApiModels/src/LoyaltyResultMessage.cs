namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One line about points earned.
    /// </summary>
    public class LoyaltyResultMessage
    {
        public string Caption { get; set; }

        public string Message { get; set; }
    }
}
