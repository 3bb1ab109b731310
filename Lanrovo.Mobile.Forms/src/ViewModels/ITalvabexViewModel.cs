using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// What the navigation service and the view creator need of every view model.
    /// </summary>
    public interface ITalvabexViewModel
    {
        bool InModalNavigation { get; set; }
        bool IsInitialized { get; }
        Task Initialize();
        void Stop();
    }

    public interface ITalvabexViewModel<TParameter> : ITalvabexViewModel
    {
        void Prepare(TParameter parameter);
    }

    /// <summary>
    /// The root view model of a main-page tab: initialized when its tab is first shown.
    /// </summary>
    public interface ITalvabexTabViewModel : ITalvabexViewModel
    {
        void TrackAnalytics();
        void GoToTag(string tag);
    }

    public interface ITalvabexTabbedViewModel
    {
    }

    /// <summary>
    /// Pages whose view model implements this are closed when the customer signs out.
    /// </summary>
    public interface ICloseOnSignOut
    {
    }

    /// <summary>
    /// The page that sent the customer to sign in, so sign-in can go on to it.
    /// </summary>
    public enum MustBeLoggedInPages
    {
        None = 0,
        Home,
        ChangeEmail,
        ChangePassword,
        Confirmation,
        Loyalty,
        LoyaltyReward,
        ManageYourMembership,
        MovieRewards,
        OscarsMovieWeek,
        Subscriptions,
        TicketQRCodeModal,
        YourAccountProfile,
        YourAccountPurchases,
        YourAccountWatchList
    }
}
