/*
 * Keeps the home page's child views bound to the child view models that its view model exposes,
 * and mirrors unviewed notification counts in the toolbar icon. The constructor subscribes to the
 * shared notifications manager, OnViewModelSet subscribes to view model property changes, and Stop
 * removes these subscriptions. Count updates are posted to the main thread before the toolbar
 * image is set.
 */
using System;
using System.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class HomePage : TalvabexContentPage<ViewModels.HomeViewModel>, ITalvabexScrollableView
    {
        public HomePage()
        {
            InitializeComponent();

            ShowNotificationIcon = true;

            // The singleton's event holds a reference to this page until Stop removes the handler.
            NotificationsMgr.Instance.NotificationCountsChanged += Instance_NotificationCountsChanged;
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
            // On Android, OnAppearing runs again here so the theaters refresh happens once a view
            // model exists.
            if (Device.RuntimePlatform == "Android")
            {
                OnAppearing(); //Temp | Had to do this cause of a weird timing issue
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Cases match property names as string literals, so renaming a view model property
            // stops its child view from being updated.
            switch (e.PropertyName)
            {
                case "AccountDashboardViewModel":
                    ViewModels.AccountSummaryErrorViewModel tryAgainVM = new ViewModels.AccountSummaryErrorViewModel(ViewModel.AccountDashboardViewModel, ViewModel.TryAgainCommand);
                    AccountDashboardView.SetTryAgainViewModel(tryAgainVM);
                    break;
                case "SignedOutUserViewModel":
                    SignedOutUserTemplate.ViewModel = ViewModel.SignedOutUserViewModel;
                    break;
                case "HomeLocationDisplayViewModel":
                    HomeLocationDisplayView.ViewModel = ViewModel.HomeLocationDisplayViewModel;
                    // Removing before adding leaves one subscription even if the same child view
                    // model is reported twice.
                    ViewModel.HomeLocationDisplayViewModel.PerformedSearch -= ScrollToTheatersList;
                    ViewModel.HomeLocationDisplayViewModel.PerformedSearch += ScrollToTheatersList;
                    break;
            }
        }

        private void ScrollToTheatersList(object sender, EventArgs e)
        {
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();         
            // The null-conditional covers OnAppearing running before a view model is assigned.
            ViewModel?.RefreshTheatersListOnAndroid();
        }

        public override void Stop()
        {
            base.Stop();

            WeakReferenceMessenger.Default.UnregisterAll(this);

            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;

            // The child view model may never have been set, so it is checked before unsubscribing.
            if (ViewModel.HomeLocationDisplayViewModel != null)
                ViewModel.HomeLocationDisplayViewModel.PerformedSearch -= ScrollToTheatersList;

            NotificationsMgr.Instance.NotificationCountsChanged -= Instance_NotificationCountsChanged;
        }
        public void ScrollToTop()
        {
            // The returned task is not awaited, so this returns before the scroll animation
            // finishes.
            ScrollView.ScrollToAsync(0, 0, true);
        }
        private void Instance_NotificationCountsChanged(object sender, NotificationCounts e)
        {
            // A null argument makes the lifted comparison false; for example, 3 unviewed
            // notifications pass true and 0 passes false.
            MainThread.BeginInvokeOnMainThread(() => SetNotificationToolbarImage(e?.UnviewedNotifications > 0));
        }
    }
}
