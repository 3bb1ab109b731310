/*
 * Shows either a sign-in or a sign-out section, chosen by the view model's IsSignedIn flag, and
 * refreshes that choice whenever the account's login state changes or the view model reports a
 * change to that property. The account subscription is made in the constructor and the view model
 * subscription when the view model is set; Stop removes both. The page also expands or collapses a
 * guest services section and can scroll back to the top.
 */
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.ViewModels;
using System;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class MorePage : TalvabexContentPage<MoreViewModel>, ITalvabexScrollableView
    {
        public MorePage()
        {
            InitializeComponent();

            // The handler reads ViewModel, so a view model must be set before this event fires.
            Account.Instance.LoginStateChanged += LoginStateChanged;
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            // Applies the current state at once, because no property change may follow the
            // assignment.
            UpdateSignInLayouts();
        }

        public override void Stop()
        {
            base.Stop();

            Account.Instance.LoginStateChanged -= LoginStateChanged;

            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(MoreViewModel.IsSignedIn))
            {
                UpdateSignInLayouts();
            }
        }

        private void LoginStateChanged(object sender, LoginStateChangedArgs e)
        {
            UpdateSignInLayouts();
        }

        private void UpdateSignInLayouts()
        {
            // The two layouts always take opposite values, so exactly one is visible.
            SignInLayout.IsVisible = !ViewModel.IsSignedIn;
            SignOutLayout.IsVisible = ViewModel.IsSignedIn;
        }

        public void ToggleGuestServicesExpanded(object sender, EventArgs e)
        {
            GuestServicesLayout.IsVisible = !GuestServicesLayout.IsVisible;

            // Expanded means a bold label and the up arrow; collapsed means plain text and the
            // down arrow.
            GuestServicesLabel.FontAttributes = (GuestServicesLayout.IsVisible ? FontAttributes.Bold : FontAttributes.None);
            GuestServicesExpandIcon.Source = (GuestServicesLayout.IsVisible
                ? new FileImageSource { File = (App.Current as App).NamedResources.upArrowImage }
                : new FileImageSource { File = (App.Current as App).NamedResources.downArrowImage });
        }

        public void ScrollToTop()
        {
            // The returned task is not awaited, so this returns before the animation finishes.
            ScrollView.ScrollToAsync(0, 0, animated: true);
        }
    }
}
