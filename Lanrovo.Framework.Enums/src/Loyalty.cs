namespace Lanrovo.Framework.Enums.Loyalty
{
    // The server's numbering is not in these files; the order below is assumed, and the client
    // and the backend stand-in share it.

    /// <summary>
    /// Which rewards a list shows. The app's versions name the same two lists differently, so the
    /// names of each list share its value: the rewards on offer, and the customer's own.
    /// </summary>
    public enum Mode
    {
        None,
        NotSet,
        Catalog,
        Loyalty,
        Available = Loyalty,
        Featured = Loyalty,
        RedeemPoints = Loyalty,
        MyRewards,
        My = MyRewards,
        Normal = MyRewards,
        Redeemed = MyRewards,
        PreviouslyRedeemed = MyRewards,
        YourRewards = MyRewards,
        RedeemedRewards = MyRewards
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
