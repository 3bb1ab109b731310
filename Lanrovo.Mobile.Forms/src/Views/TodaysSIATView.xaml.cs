/*
 * Shows one concession item. Each binding-context change caches the bound view model and, under
 * the dark theme, copies a platform border size and a hex colour from app resources onto the
 * circle image transformation. A tap resolves the account dashboard view model from the item's own
 * scope and runs its barcode command with the item.
 */
using System;
using Autofac;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TodaysSIATView : ContentView
    {
        /// <summary>
        /// Null when the binding context is any other type, so the tap handler checks it first.
        /// </summary>
        ConcessionConfirmationMiniViewModel ViewModel;

        public TodaysSIATView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            ViewModel = this.BindingContext as ConcessionConfirmationMiniViewModel;
            // Only the dark theme gets a border; the light theme keeps the transformation's XAML
            // defaults. This runs again on every binding-context change.
            if (App.Current.SelectedTheme == AppTheme.Dark) ApplyBorderToCircleImage();
        }


        /// <summary>
        /// Apply border to circle image
        /// </summary>
        private void ApplyBorderToCircleImage()
        {
            var circlePlaceholderImageBorderSizeOnPlatform = App.Current.Resources["CircleImageBorderSize"] as OnPlatform<double>;
            // If the resource is missing or of another type, `as` yields null and neither border
            // property is set.
            if (circlePlaceholderImageBorderSizeOnPlatform != null)
            {
                ConcessionImageCircleTransformation.BorderSize = circlePlaceholderImageBorderSizeOnPlatform;
                ConcessionImageCircleTransformation.BorderHexColor = App.Current.NamedResources.historyImageBorderColor.GetHexValue();
            }
        }

        /// <summary>
        /// Invoke the tapped action
        /// </summary>
        void OnConcessionsTicketTapped(object sender, EventArgs e)
        {
            try
            {
                if (ViewModel != null)
                {
                    // Resolved on every tap from the Autofac scope carried by the item's view
                    // model.
                    var accountDashboardViewModel = ViewModel.Scope.Resolve<AccountDashboardViewModel>();
                    if (accountDashboardViewModel != null)
                    { // Navigates to SIAT barcode when tapping on concession.
                        accountDashboardViewModel.ShowSIATBarCodeCommand.Execute(ViewModel);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and traced but not rethrown, so a failed tap leaves the
                // view in place.
                MobileApp.Instance.LogException(ex);
                MobileApp.Instance.TraceError("TicketForTodayItemView", ex.ToString());
            }
        }
    }
}
