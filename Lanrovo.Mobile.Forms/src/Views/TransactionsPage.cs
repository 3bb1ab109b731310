/*
 * Binds the page to a transactions view model and reacts to two of its property changes: re-laying
 * out the main stack or showing and hiding the collection footer. On iOS it refreshes the view
 * model when the page appears, if a refund was attempted.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TransactionsPage : global::Lanrovo.Mobile.Forms.Views.TalvabexContentPage<global::Lanrovo.Mobile.Forms.ViewModels.TransactionsViewModel>
{
public TransactionsPage()
{
    InitializeComponent();
}

protected override void OnViewModelSet()
{
    base.OnViewModelSet();
    ViewModel.PropertyChanged += ViewModel_PropertyChanged;
}
void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
{
	switch(eventArgs.PropertyName)
	{
		case nameof(ViewModel.ShowTryAgain):
		{
			MainStackLayout.ForceLayout();
			break;
		}
		case nameof(ViewModel.ShouldShowSignedOutViewsTickets):
		{
			TransactionsCollectionViewFooter.IsVisible = ViewModel.ShouldShowSignedOutViewsTickets;
			break;
		}
	}
}

protected async override void OnAppearing()
{
    base.OnAppearing();
	if (Device.RuntimePlatform == Device.iOS)
	{
        // The null-conditional with ?? false skips the refresh when no view model is set.
        if (ViewModel?.TriedToRefund ?? false)
        {
            await ViewModel.Refresh();
        }
	}
}
}
}
