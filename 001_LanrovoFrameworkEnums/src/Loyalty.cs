namespace Lanrovo.Framework.Enums.Loyalty
{
    // The server's numbering is not in these files; the order below is assumed, and the client
    // and the backend stand-in share it.

    public enum Mode
    {
        None,
        NotSet,
        Normal,
        Loyalty,
        Available,
        Redeemed,
        Catalog,
        My,
        MyRewards,
        Featured,
        PreviouslyRedeemed,
        RedeemPoints,
        YourRewards,
        RedeemedRewards
    }

    public enum AccumulationType
    {
        None,
        Manual,
        ETicketing,
        MarathonTicketing,
        XdTicketing,
        PosTransactions,
        ConcessionBonus,
        ConcessionReward,
        ConcessionService,
        CustomerService,
        CustomerProfileUpdate,
        ExtraCredit,
        GenesysAcquired,
        MovieClubLanrovo,
        MovieClubOzional,
        MovieRelated,
        MovieReward,
        PowerToServe,
        SocialSharing,
        UberConcession,
        WeekDay
    }

    public enum RewardType
    {
        Ticket,
        Concession,
        DinerDayTicket,
        DinerNightTicket,
        GiftCard,
        Image,
        Link,
        RewardTickets,
        Selfie,
        Shipping,
        Survey,
        Sweepstakes,
        Xtreme
    }

    public enum AddLoyaltyPointsResultType
    {
        Default,
        Unknown,
        InvalidData,
        OptOut,
        MaximumDailyPointsReached,
        MaximumDayPointExceeded,
        MaximumPointAlreadyReached,
        MaximumPointExceeded,
        ReachedMaxAccumulationByCaller,
        SharingPointsAlreadyAdded
    }

    public enum OutOfQuantityStatus
    {
        None,
        SoldOut,
        TemporarilyOutOfStock,
        OutOfRegularQuantity
    }

    public enum SocialNetwork
    {
        Facebook
    }

    public enum LoyaltyRedemptionResultType
    {
        Success,
        Successful = Success
    }
}
