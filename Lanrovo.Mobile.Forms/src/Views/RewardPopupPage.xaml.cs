/*
 * Displays a reward in a popup whose bindings read from the view model's Reward; tapping the
 * button closes the popup with animation, then asks the view model to show that same reward,
 * passing along the caller's context string and false.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        private RewardPopupViewModel _rewardVM = null;
        private string _invokedFrom = null;

        public RewardPopupPage(RewardPopupViewModel rewardVM, string invokedFrom)
        {
            InitializeComponent();
            _rewardVM = rewardVM;
            _invokedFrom = invokedFrom;
            // XAML bindings resolve against the reward object itself, not the view model.
            BindingContext = _rewardVM.Reward;
            

        }


        async void OnButtonTapped(object sender, EventArgs e)
        {
            // The popup is removed before the follow-up runs, so anything ShowCustomerReward
            // displays appears after the popup has closed.
            await PopupNavigation.Instance.PopAsync(true);

            if (_rewardVM != null)
            {
                await _rewardVM.ShowCustomerReward(_rewardVM.Reward, _invokedFrom, false);
            }
               
        }
    }
}
