namespace Lanrovo.Framework.Enums.Mobile
{
    /// <summary>
    /// Sent to the service as its number. The files spell the same platform several ways, so the
    /// other spellings are aliases of one value; the numbering is assumed.
    /// </summary>
    public enum Platform
    {
        Other,
        iOS,
        Android,
        Test,
        Ios = iOS,
        ios = iOS,
        Droid = Android
    }

    public enum FulFillmentType
    {
        NotProvided = Concessions.FulFillmentType.NotProvided,
        DeliveryToSeat = Concessions.FulFillmentType.DeliveryToSeat,
        IAmHere = Concessions.FulFillmentType.IAmHere,
        WalkUp = Concessions.FulFillmentType.WalkUp
    }
}
