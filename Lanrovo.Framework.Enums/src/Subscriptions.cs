namespace Lanrovo.Framework.Enums.Subscriptions
{
    // Numbering assumed; the client and the backend stand-in share it.

    public enum AccountStatus
    {
        None,
        Active,
        Pause,
        Canceled,
        Expired,
        PendingPlanChange,
        InPauseWithRGCPromise
    }

    public enum PlanType
    {
        Monthly,
        Annual,
        Lite,
        Two_Months,
        One_Month = Monthly,
        One_Year = Annual
    }

    public enum Action
    {
        Pause,
        Delay,
        Upgrade,
        Reactivate,
        ChangePlanUpgrade
    }

    public enum CreditItemType
    {
        COMBO,
        MOVIETICKETPURCHASE,
        PRODUCTION,
        ToMemberCd,
        ToNetworkCreditCo,
        LbmSecurePrics
    }
}
