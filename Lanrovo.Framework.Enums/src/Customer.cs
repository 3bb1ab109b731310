namespace Lanrovo.Framework.Enums.Customer
{
    // Numbering assumed; the client and the backend stand-in share it.

    public enum Program
    {
        Loyalty,
        Membership,
        MovieClub,
        MovieClubLite,
        Base,
        Gold,
        Lite,
        Dash
    }

    public enum GenderType
    {
        NotProvided,
        Male,
        Female
    }

    public enum ExpirationMessageType
    {
        None
    }

    public enum MfaCodeProvider
    {
        Email,
        Sms
    }

    public enum MFACodeVerificationReponse
    {
        Success,
        InvalidCode,
        ChallengeExpired,
        ExceededMaxRetries
    }

    public enum PaymentStatus
    {
        Unknown,
        Valid,
        Invalid
    }
}
