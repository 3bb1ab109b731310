namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A customer's store credit ("Lanrovo Cash").
    /// </summary>
    public class StoreCreditSummary
    {
        public decimal TotalBalance { get; set; }
    }
}
