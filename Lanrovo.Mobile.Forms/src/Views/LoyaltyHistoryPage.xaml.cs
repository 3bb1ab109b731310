using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltyHistoryPage : TalvabexContentPage<LoyaltyHistoryViewModel>
    {
        public LoyaltyHistoryPage()
        {
            InitializeComponent();
        }

        private async void LoadMorePointsClicked(object sender, EventArgs e)
        {
            // A second load while one runs would ask for the same page again.
            if (!ViewModel.IsLoadingMoreAccumulations)
            {
                await ViewModel.LoadMoreAccumulations();
            }
        }

        private async void LoadMoreRewardsClicked(object sender, EventArgs e)
        {
            if (!ViewModel.IsLoadingMoreRedemptions)
            {
                await ViewModel.LoadMoreRedemptions();
            }
        }
    }
}
