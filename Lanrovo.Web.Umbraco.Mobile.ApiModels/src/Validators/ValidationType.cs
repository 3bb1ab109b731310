namespace Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators
{
    /// <summary>
    /// The rule Validation.Validate applies. Only used on the device, never sent.
    /// </summary>
    public enum ValidationType
    {
        Email,
        LoyaltyEmail,
        Password,
        Phone,
        PhoneNumber,
        LoyaltyPhoneNumber,
        PostalCode,
        Zip,
        UserFirstName,
        UserLastName,
        LoyaltyFirstName,
        LoyaltyLastName,
        ValidCharactersFirstName,
        ValidCharactersLastName,
        FullName,
        Address1,
        City,
        OnlyLettersNumbersAndSpace
    }
}
