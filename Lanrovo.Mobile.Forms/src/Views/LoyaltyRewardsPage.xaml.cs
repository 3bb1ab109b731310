/*
 * Shows loyalty rewards in a tabbed view whose tabs come from the view model's TabViewModels. On
 * Android the tabs are bound and swiping is turned off. On every platform the page also copies the
 * tabs in when the view model reports IsInitialized, listening from when the view model is set
 * until the page disappears.
 */
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.CustomElements;

namespace Lanrovo.Mobile.Forms.Views
{
  public partial class LoyaltyRewardsPage : TalvabexContentPage<LoyaltyRewardsViewModel>
  {
    public LoyaltyRewardsPage()
    {
      InitializeComponent();

      if (Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.Android)
      {
        TabbedView.SetBinding(TalvabexTabbedView.ViewModelsProperty, "TabViewModels");
        TabbedView.IsSwipeEnabled = false;
      }
    }

    protected override void OnViewModelSet()
    {
      base.OnViewModelSet();

      ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
    }

    void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only the IsInitialized notification triggers the copy; a null or empty tab list is
      // skipped, so the tabbed view keeps whatever tabs it already has.
      if (e.PropertyName == nameof(ViewModel.IsInitialized) && ViewModel.TabViewModels != null && ViewModel.TabViewModels.Any())
      {
        TabbedView.ViewModels = ViewModel.TabViewModels;
        TabbedView.UpdateSelectedTab();
      }
    }

    protected override void OnDisappearing()
    {
      base.OnDisappearing();
      
      ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
    }
  }
  
  public class LoyaltyRewardsTemplateSelector : Forms.DataTemplates.ViewDataTemplateSelector
  {
    public LoyaltyRewardsTemplateSelector()
    {
      Register<LoyaltyCategoryRewardsViewModel, LoyaltyCategoryRewardsView>();
    }
  }
}
