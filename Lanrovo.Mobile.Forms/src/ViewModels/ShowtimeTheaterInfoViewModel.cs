/*
 * Holds one theater entry in a showtime list: its distance label and whether it is among the
 * signed-in account's favorites. The favorite flag is read from Account.Instance.Favorites by
 * theater Id, both at construction and after every toggle. Selecting the theater stores it as the
 * app-wide selected theater and then navigates to the theater home view.
 */
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels;

public partial class ShowtimeTheaterInfoViewModel : TalvabexViewModel
{
    [ObservableProperty]
    private BasicTheater _theater;

    public string FormattedTheaterDistance
    {
        // Appends a fixed unit to whatever Distance holds, so a Distance of 3.2 gives "3.2 miles".
        get => $"{Theater.Distance} miles";
    }
    
    [ObservableProperty]
    private bool _isFavorite;

    public ShowtimeTheaterInfoViewModel(ILifetimeScope scope, BasicTheater theater) : base(scope)
    {
        Theater = theater;
        IsFavorite = Account.Instance.Favorites.Any(x => x.Id == Theater.Id);
    }

    [RelayCommand]
    async Task ToggleFavorite()
    {
        try
        {
            await Account.Instance.ToggleFavoriteAsync(Theater);
            // Re-reading the account list, rather than negating the flag, keeps IsFavorite
            // matching whatever the account holds after the toggle.
            IsFavorite = Account.Instance.Favorites.Any(x => x.Id == Theater.Id);
        }
        catch (System.Exception e)
        {
            // On failure IsFavorite is left as it was before the tap.
            HandleException(e, "Toggle favorite theatre");
        }
    }

    [RelayCommand]
    async Task TheaterSelected()
    {
        // The selection is assigned before navigation starts, so it is already in place when the
        // new view is created.
        MobileApp.Instance.SelectedTheater = Theater;
        await this.Navigate<TheaterHomeViewModel>(true);
    }
}
