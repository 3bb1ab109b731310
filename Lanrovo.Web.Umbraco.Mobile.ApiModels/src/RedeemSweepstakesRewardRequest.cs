namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class RedeemSweepstakesRewardRequest
    {
        public int CustomerId { get; set; }

        public int RewardId { get; set; }

        public CustomerSweepstakesEntry CustomerSweepstakesEntry { get; set; }
    }
}
