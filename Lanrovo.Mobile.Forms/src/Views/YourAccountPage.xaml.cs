/*
 * Subscribes to the view model's property changes once it is set and unsubscribes in Stop. Each
 * time the dashboard view model changes, it pairs it with the try-again command and passes the
 * pair to the dashboard view.
 */
using System.ComponentModel;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class YourAccountPage : TalvabexContentPage<YourAccountViewModel>
{
    public YourAccountPage()
    {
        InitializeComponent();
    }

    protected override void OnViewModelSet()
    {
        base.OnViewModelSet();

        ViewModel.PropertyChanged += HandleViewModelPropertyChanged;
    }
    
    public override void Stop()
    {
        // Detaches the handler added in OnViewModelSet, so a stopped page no longer reacts to the
        // view model.
        ViewModel.PropertyChanged -= HandleViewModelPropertyChanged;
        base.Stop();
    }

    private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // All other property changes are ignored.
        if (e.PropertyName == nameof(ViewModel.AccountDashboardViewModel))
        {
            //Since the Account Dashboard is async set after initialization
            var accountDashboardTryAgainViewModel = new AccountSummaryErrorViewModel(ViewModel.AccountDashboardViewModel, ViewModel.TryAgainCommand);
            AccountDashboardView.SetTryAgainViewModel(accountDashboardTryAgainViewModel);
        }
    }
}
