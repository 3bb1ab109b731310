namespace Lanrovo.Framework.Enums.Coupon
{
    public enum CampaignType
    {
        UrlLink,
        UrlAll
    }
}
