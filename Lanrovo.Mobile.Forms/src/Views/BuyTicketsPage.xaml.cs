/*
 * Animates the estimated-savings grid and the join-movie-club button together, fading both
 * whenever the grid's visibility is about to change; the constructor subscribes the handler once
 * the XAML elements exist.
 */
using System;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BuyTicketsPage : TalvabexContentPage<BuyTicketsViewModel>
    {
        public BuyTicketsPage()
        {
            InitializeComponent();

            // Subscribing after InitializeComponent ensures the grid field is set;
            // PropertyChanging fires before the new value is applied.
            EstimatedSavingsGrid.PropertyChanging += EstimatedGridVisibilityChanging;
        }

        private async void EstimatedGridVisibilityChanging(object sender, PropertyChangingEventArgs e)
        {
            if(e.PropertyName != nameof(EstimatedSavingsGrid.IsVisible))return;

            // IsVisible still holds the old value here, so true means the grid is about to be
            // hidden.
            if (EstimatedSavingsGrid.IsVisible)
            {
                // Both fades start at once and run 500 ms linearly, so the awaited WhenAll
                // finishes in about half a second.
                var fadeGridOut = EstimatedSavingsGrid.FadeTo(0, 500, Easing.Linear);
                var fadeButtonOut = JoinMovieClubButton.FadeTo(0, 500, Easing.Linear);
                await Task.WhenAll(fadeGridOut,fadeButtonOut);
            }
            else
            {
                // The grid is about to be shown, so both elements fade back to full opacity.
                var fadeGridIn = EstimatedSavingsGrid.FadeTo(1, 500, Easing.Linear);
                var fadeButtonIn = JoinMovieClubButton.FadeTo(1, 500, Easing.Linear);
                await Task.WhenAll(fadeGridIn,fadeButtonIn);
            }
        }
    }
}
