/*
 * Shows a theater's showtime list whose header holds several sections, and fills each section's
 * view model as the page's view model raises property-change notifications. A second, sticky copy
 * of the show date selector sits in a locked header outside the list. It is shown once the list
 * scrolls far enough for the in-list selector to reach the top, and the two selectors' scroll
 * positions are synced on each swap. Scroll handling and the showtime-search message are hooked in
 * OnAppearing and unhooked in OnDisappearing, while Stop releases the layout handler and the child
 * views.
 */
using System;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TheaterHomePage : TalvabexContentPage<TheaterHomeViewModel>, ITalvabexScrollableView
    {
        /// <summary>
        /// True at start and again after every header relayout; while true on Android, the next
        /// Scrolled event records its ScrollY as the baseline offset.
        /// </summary>
        private bool _firstScroll = true;
        private double _stickyTop;
        /// <summary>
        /// Subtracted from every reported ScrollY; it stays 0 on platforms other than Android.
        /// </summary>
        private double _scrollviewOffset;
        private ShowDateSelectorView _stickyShowDateSelector;

        public TheaterHomePage()
        {
            InitializeComponent();

            // Sections stay hidden until the first view model property change shows them.
            SetSectionsVisibility(false);

            if (Device.RuntimePlatform == "iOS")
            {
                MainListView.SetDynamicResource(ListView.RefreshControlColorProperty, "indicatorColor");
            }

            SetupStickyHeader();

            HeaderStack.LayoutChanged += HeaderStack_LayoutChanged;
        }

        private void SetSectionsVisibility(bool visibility)
        {
            TheaterBulletin.IsVisible = visibility;
            FeaturedMovies.IsVisible = visibility;
            TheaterAmenities.IsVisible = visibility;
            TheaterInfo.IsVisible = visibility;
            Promos.IsVisible = visibility;
        }

        private void HeaderStack_LayoutChanged(object sender, EventArgs e)
        {
            _firstScroll = true;
        }

        private void SetupStickyHeader()
        {
            _stickyShowDateSelector = new ShowDateSelectorView(false, true);
            LockedHeaderStack.Children.Clear();
            LockedHeaderStack.Children.Add(_stickyShowDateSelector);
            // Hidden until ProcessScroll decides the sticky selector is needed.
            LockedHeaderStack.IsVisible = false;
        }

        public override void Stop()
        {
            HeaderStack.LayoutChanged -= HeaderStack_LayoutChanged;
            TheaterInfo?.Stop();
            FeaturedMovies?.Stop();
            TheaterAmenities?.Stop();
            Promos?.Stop();
            ShowDateSelector?.Stop();
            _stickyShowDateSelector?.Stop();
            ShowtimeSortModeView?.Stop();

            base.Stop();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            WeakReferenceMessenger.Default.Register<FindMovieForShowtimeMessage>(this, OnTimeSelected);
            MainListView.Scrolled += MainListView_Scrolled;
        }

        private void MainListView_Scrolled(object sender, ScrolledEventArgs e)
        {
            if (Device.RuntimePlatform == "Android" && _firstScroll)
            {
                _scrollviewOffset = e.ScrollY;
                _firstScroll = false;
            }

            ProcessScroll(e.ScrollY - _scrollviewOffset);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            WeakReferenceMessenger.Default.Unregister<FindMovieForShowtimeMessage>(this);
            MainListView.Scrolled -= MainListView_Scrolled;
        }

        private void ProcessScroll(double scrollValue)
        {
            // Recomputed on every scroll because the header height can change. For example, a
            // 400-high header with a 60-high selector gives a threshold of 340, so the sticky
            // header appears at an adjusted scroll of 340 or more.
            _stickyTop = HeaderStack.Height - ShowDateSelector.Height;

            var showSticky = scrollValue >= _stickyTop;

            // On the way back to the in-list selector, the in-list selector first takes its scroll
            // positions from the sticky one, before the sticky header is hidden.
            if (!showSticky && LockedHeaderStack.IsVisible)
            {
                ShowDateSelector.SyncScrollPositions (_stickyShowDateSelector);
            }

            if (showSticky != LockedHeaderStack.IsVisible)
            {
                // The handler is detached while the header toggles so that Scrolled events raised
                // by the change don't re-enter ProcessScroll; it is reattached afterwards.
                MainListView.Scrolled -= MainListView_Scrolled;
                MainListView.BatchBegin();
                // The sticky selector copies the in-list selector's positions before the
                // visibility swap, so both show the same state.
                _stickyShowDateSelector.SyncScrollPositions(ShowDateSelector);
                LockedHeaderStack.IsVisible = showSticky;
                MainListView.BatchCommit();
                MainListView.Scrolled += MainListView_Scrolled;
            }
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        public override void ApplyTheme(AppTheme theme)
        {
            base.ApplyTheme(theme);
            TheaterInfo?.ApplyTheme(theme);
        }

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Runs for every property name, including ones the switch ignores.
            SetSectionsVisibility(true);

            switch (eventArgs.PropertyName)
            {
                case nameof(ViewModel.TheaterInfo):
                    TheaterInfo.ViewModel = ViewModel.TheaterInfo;
                    break;
                case nameof(ViewModel.FeaturedMovies):
                    FeaturedMovies.ViewModel = ViewModel.FeaturedMovies;
                    break;
                case nameof(ViewModel.TheaterAmenities):
                    TheaterAmenities.ViewModel = ViewModel.TheaterAmenities;
                    break;
                case nameof(ViewModel.Promos):
                    Promos.ViewModel = ViewModel.Promos;
                    break;
                case nameof(ViewModel.TopBulletinViewModel):
                    TheaterBulletin.ViewModel = ViewModel.TopBulletinViewModel;
                    break;
                // These names are load signals raised by the view model rather than real property
                // names.
                case "ShowDateSelectorViewModel_Loaded":
                    ShowDateSelector.ViewModel = ViewModel.ShowDateSelector;
                    _stickyShowDateSelector.ViewModel = ViewModel.ShowDateSelector;
                    _stickyShowDateSelector.IsVisible = true;
                    // The sticky header is reset to hidden; the next scroll decides again whether
                    // to show it.
                    LockedHeaderStack.IsVisible = false;
                    break;
                case "TheaterShowtimesViewModel_Loaded":
                    UpdateShowtimes();
                    UpdateFooter();
                    break;
                case nameof(ViewModel.OfflineViewModel):
                    OfflineView.SetVM(ViewModel.OfflineViewModel); 
                    break;
                case nameof(ViewModel.TheaterChanged):
                    // The list returns to the top only when the flag is true.
                    if(ViewModel.TheaterChanged)
                        ScrollToTop(); 
                    break;
            }
        }

        private void UpdateShowtimes()
        {
            // The assignment is sent to the main thread, since the notification may be raised from
            // another thread.
            MainThread.BeginInvokeOnMainThread(() => {
                MainListView.ItemsSource = ViewModel.ListData.ListItems;
            });
        }

        private void OnTimeSelected(object r, FindMovieForShowtimeMessage msg)
        {
            // A null result means no showtime matches the selected time, and the list is left
            // where it is.
            var target = ViewModel.FindFirstShowtimePosition(msg.SelectedDateTime);
            if (target != null)
            {
                MainListView.ScrollTo(target, ScrollToPosition.Center, true);
            }
        }

        private void UpdateFooter()
        {
            // The footer is cleared first and then rebuilt only when either the date selector or
            // the showtimes request a retry.
            MainListView.Footer = null;
            if (ViewModel.ShowDateSelector.ShowTryAgain || ViewModel.TheaterShowtimes.ShowTryAgain)
            {
                // The error view is bound to the showtimes view model even when only the date
                // selector requested the retry.
                var errorView = new ErrorLoadingView
                {
                    ViewModel = ViewModel.TheaterShowtimes
                };

                var contentView = new ContentView
                {
                    Padding = new Thickness(0, 20, 0, 20),
                    Content = errorView
                };
                // The footer is given the application's resources so that the error view can
                // resolve them.
                contentView.Resources = App.Current.Resources;

                MainListView.Footer = contentView;
            }
            else
            {
                MainListView.Footer = null;
            }
        }
        public void ScrollToTop() => MainListView.ScrollToTop();
    }
}
