namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One points history entry: either an accumulation or a redemption, as the flags say.
    /// </summary>
    public class LoyaltyTransactionMini
    {
        public bool IsAccumulation { get; set; }

        public bool IsRedemption { get; set; }

        public LoyaltyAccumulation LoyaltyAccumulation { get; set; }

        public LoyaltyRedemption LoyaltyRedemption { get; set; }
    }
}
