/*
 * Shows a movie's details by attaching child views to sub-view-models as the view model reports
 * each one loaded, and adds a watch-list toolbar toggle whose icon follows IsInWatchList. It also
 * pins a second show date selector at the top once scrolling passes the in-page one. The view
 * model's PropertyChanged handler is attached in OnViewModelSet and removed in Stop. The scroll
 * handler is attached in OnAppearing and removed in OnDisappearing and Stop. ProcessScroll toggles
 * the pinned header and copies scroll positions between the two selectors so they stay aligned.
 */
using System;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Utilities;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieDetailPage : TalvabexContentPage<MovieDetailViewModel>
    {
        /// <summary>
        /// Stays null unless OnViewModelSet creates it, so every use checks for null first.
        /// </summary>
        private ToolbarItem _favMovieToolbarItem;

        /// <summary>
        /// Both icons are built once in the constructor and swapped by UpdateWatchListIcon.
        /// </summary>
        private FileImageSource _watchListActiveImage;
        private FileImageSource _watchListInActiveImage;

        /// <summary>
        /// Recomputed on every scroll from the current layout heights.
        /// </summary>
        private double _stickyTop;
        private ShowDateSelectorView _stickyShowDateSelector;

        bool _firstScroll = true;

        #region Constructor
        public MovieDetailPage()
        {
            InitializeComponent();

            HideOmniSearch = MobileApp.Instance.Settings.WatchListActive;

            MovieDetailInfoView.Resources = App.Current.Resources;
            PromosView.Resources = App.Current.Resources;
            ShowDateSelectorView.Resources = App.Current.Resources;
            LocateSearchView.Resources = App.Current.Resources;

            _watchListActiveImage = new FileImageSource
            {
                File = App.Current.NamedResources.watchListActiveImage
            };

            _watchListInActiveImage = new FileImageSource
            {
                File = App.Current.NamedResources.watchListDisabledImage
            };

            // Runs after InitializeComponent because it fills LockedHeaderStack, which is declared
            // in XAML.
            SetupStickyHeader();
        }
        #endregion

        #region Overrides
        private void SetupStickyHeader()
        {
            _stickyShowDateSelector = new ShowDateSelectorView(false, true);

            LockedHeaderStack.Children.Clear();
            LockedHeaderStack.Children.Add(_stickyShowDateSelector);
            // The pinned copy stays hidden until ProcessScroll finds the offset past the
            // threshold.
            LockedHeaderStack.IsVisible = false;
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ViewModel.PropertyChanged += OnViewModelPropertyChanged;

            headerStack.BindingContext = ViewModel;

            LocateSearchView.ViewModel = ViewModel.SearchTheaterVM;

            // No toggle is added in modal navigation or when the watch-list setting is off; the
            // Contains check stops a second item being added if this runs again.
            if (!ViewModel.InModalNavigation &&
                MobileApp.Instance.Settings.WatchListActive
                && !ToolbarItems.Contains(_favMovieToolbarItem))
            {
                _favMovieToolbarItem = new ToolbarItem
                {
                    IconImageSource = _watchListInActiveImage,
                    Command = ViewModel.WatchListCommand,
                    AutomationId = "Watch"
                };

                AutomationProperties.SetIsInAccessibleTree(_favMovieToolbarItem, true);
                AutomationProperties.SetName(_favMovieToolbarItem, "Favorite Movie");
                AutomationProperties.SetHelpText(_favMovieToolbarItem, "Add or Remove a movie from your watch list");

                // The icon is set before the item is added, so its first state already matches the
                // view model.
                UpdateWatchListIcon();

                ToolbarItems.Add(_favMovieToolbarItem);
            }
        }

        public override void Stop()
        {
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            MainScroll.Scrolled -= MainScroll_Scrolled;

            PromosView?.Stop();
            MovieDetailInfoView?.Stop();
            ShowDateSelectorView?.Stop();

            base.Stop();
        }

        protected override bool OnBackButtonPressed()
        {
            // The view model is stopped before base handling of the back press.
            ViewModel.Stop();

            return base.OnBackButtonPressed();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Attaching here and detaching in OnDisappearing keeps exactly one subscription while
            // the page is visible.
            MainScroll.Scrolled += MainScroll_Scrolled;

            UpdateWatchListIcon();

            // If the view model has flagged a retry, the watch-list command runs again whenever
            // the page appears.
            if (ViewModel != null && ViewModel.RetryWatchList)
            {
                ViewModel.WatchListCommand.Execute(null);
            }
        }

        private void MainScroll_Scrolled(object sender, ScrolledEventArgs e)
        {
            ProcessScroll(e.ScrollY);
        }

        private void ProcessScroll(double scrollValue)
        {
            // The threshold is where the in-page selector reaches the top: with a header height of
            // 600 and a selector height of 80, scrolling to 520 or more shows the pinned header.
            _stickyTop = headerStack.Height - ShowDateSelectorView.Height;

            bool showHeader = scrollValue >= _stickyTop;

            // Sync scrolls on sticky header
            if (!showHeader && LockedHeaderStack.IsVisible)
            {
                // When scrolling back above the threshold while the pinned copy is still showing,
                // its position is first copied back into the in-page selector.
                ShowDateSelectorView.SyncScrollPositions(_stickyShowDateSelector);
            }

            // Sync scrolls between headers on switch
            if (showHeader != LockedHeaderStack.IsVisible)
            {
                // The handler is detached while positions are copied and visibility changes, so a
                // Scrolled event raised meanwhile does not re-enter ProcessScroll.
                MainScroll.Scrolled -= MainScroll_Scrolled;

                _stickyShowDateSelector.SyncScrollPositions(ShowDateSelectorView);

                if (LockedHeaderStack.IsVisible != showHeader)
                {
                    LockedHeaderStack.IsVisible = showHeader;
                }

                MainScroll.Scrolled += MainScroll_Scrolled;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            MainScroll.Scrolled -= MainScroll_Scrolled;
        }
        #endregion

        #region Events
        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            switch (eventArgs.PropertyName)
            {
                // These cases match custom property names that signal a sub-view-model has loaded;
                // the page title comes from the loaded info view model.
                case "MovieDetailInfoViewModel_Loaded":
                    MovieDetailInfoView.ViewModel = ViewModel.MovieDetailInfoVM;
                    Title = MovieDetailInfoView.ViewModel.MovieShortTitle;
                    break;
                case "PromosViewModel_Loaded":
                    PromosView.ViewModel = ViewModel.PromosViewVM;
                    break;
                case "ShowDateSelectorViewModel_Loaded":
                    ShowDateSelectorView.ViewModel = ViewModel.ShowDateSelectorVM;

                    // Both selectors share one view model, so they show the same dates; the pinned
                    // header is hidden again until the next scroll check.
                    _stickyShowDateSelector.ViewModel = ViewModel.ShowDateSelectorVM;
                    _stickyShowDateSelector.IsVisible = true;
                    LockedHeaderStack.IsVisible = false;
                    break;
                case nameof(ViewModel.MovieBulletinVM):
                    MovieDetailBulletin.ViewModel = ViewModel.MovieBulletinVM;
                    break;
                case nameof(ViewModel.IsInWatchList):
                    UpdateWatchListIcon();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Does nothing when the setting is off or no toolbar item exists, as in modal navigation.
        /// </summary>
        private void UpdateWatchListIcon()
        {
            if (MobileApp.Instance.Settings.WatchListActive
                && _favMovieToolbarItem != null)
            {
                if (ViewModel.IsInWatchList)
                {
                    _favMovieToolbarItem.IconImageSource = _watchListActiveImage;
                }
                else
                {
                    _favMovieToolbarItem.IconImageSource = _watchListInActiveImage;
                }
            }
        }
        #endregion
    }
}
