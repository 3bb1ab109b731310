/*
 * Shows the subscription confirmation page, which loads its view model's data each time it appears
 * before running the base appearing logic.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Subscription confirmation view
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubscriptionConfirmationPage : TalvabexContentPage<SubscriptionConfirmationViewModel>
    {
        public SubscriptionConfirmationPage()
        {
            InitializeComponent();
        }

        /// <inheritdoc />
        protected override async void OnAppearing()
        {
            // Awaited first, so base.OnAppearing runs only after LoadData has finished.
            await ViewModel.LoadData();
            base.OnAppearing();
        }
    }
}
