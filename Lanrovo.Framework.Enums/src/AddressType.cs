namespace Lanrovo.Framework.Enums
{
    /// <summary>
    /// Sent to the service as its number.
    /// </summary>
    public enum AddressType
    {
        Shipping
    }

    /// <summary>
    /// Keys of the generic messages dictionary; the service sends them by name.
    /// </summary>
    public enum MobileGenericMessageKey
    {
        AccountDeleteHeader,
        AccountDeleteVerificationMsg
    }
}
