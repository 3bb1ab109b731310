namespace Lanrovo.Web.Umbraco.Mobile.ApiModels.Interfaces
{
    /// <summary>
    /// Marks a confirmation that can be listed as a transaction (the constraint of the app's
    /// TransactionViewModel&lt;T&gt;); nothing is read through the interface itself.
    /// </summary>
    public interface IConfirmationMini
    {
    }
}
