/*
 * Hosts the app's main tab bar, keeping one root page per MainPageTab in Children, where the child
 * index equals the tab's numeric value, and in the Tabs dictionary. The constructor shows a
 * loading page as a placeholder and subscribes to theme, login and theater changes and to tab and
 * lifecycle messages. OnViewModelSet builds the tab roots and then, on the main thread, attaches
 * the tab-change handlers and runs pending navigation. Later events rebuild single tabs through
 * SetTabPage, which swaps the child and cleans up the replaced view. Stop undoes the subscriptions
 * and releases the tab views.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Autofac;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.Services;
using Xamarin.Essentials;
using System.Threading.Tasks;
using System.Linq;
using Lanrovo.Mobile.Forms.Messages;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Messaging;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class MainPage : TalvabexTabbedNavPage<MainViewModel>
    {
        /// <summary>
        /// Maps each tab to its current root page; SetTabPage updates it in the same step as
        /// Children, so the two stay in sync.
        /// </summary>
        public Dictionary<MainPageTab, Page> Tabs { get; protected set; } = new Dictionary<MainPageTab, Page>();
        private ILifetimeScope _scope;
        private ITalvabexNavigationService _navigationService;
        private ITalvabexViewCreator _viewCreator;
        private Page _lastTabSelected;
        /// <summary>
        /// Page whose icon was last drawn as active, so the next tab change can reset that icon to
        /// inactive.
        /// </summary>
        private Page _lastActivePage;

        public MainPage(ILifetimeScope scope, ITalvabexNavigationService navigationService, ITalvabexViewCreator viewCreator)
        {
            InitializeComponent();

            _scope = scope;
            _navigationService = navigationService;
            _viewCreator = viewCreator;

            // Placeholder at index 0 until SetTabPage replaces that slot with the tab whose
            // numeric value is 0.
            Children.Add(new LoadingPage());

            // Stop removes these three handlers; the theme handler is also removed and re-added by
            // OnAppLifeCycleEvent on sleep and resume.
            App.Current.SelectedThemeChanged += SelectedThemeChanged;
            Account.Instance.LoginStateChanged += LoginStateChanged;
            MobileApp.Instance.SelectedTheaterChanged += SelectedTheaterChanged;

            // Both registrations are dropped together by UnregisterAll in Stop.
            WeakReferenceMessenger.Default.Register<MainPageGoToTabMessage>(this, GoToTab);

            WeakReferenceMessenger.Default.Register<AppLifeCycleEventMessage>(this, OnAppLifeCycleEvent);
        }

        /// <summary>
        /// Handles MainPageGoToTabMessage by switching tabs without a tag, so no GoToTag call is
        /// made.
        /// </summary>
        private void GoToTab(object r, MainPageGoToTabMessage msg)
        {
            var tab = msg.Tab;
            SetActiveTab(tab);
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ViewModel.TrackThemeAction();

            // The continuation is not guaranteed to run on the UI thread, so its UI work is posted
            // through MainThread. SetTabPage has already posted each tab insertion, so this post
            // is queued after them.
            SetupTabs().ContinueWith((setupTabsTask) =>
            {
                try
                {
                    if (setupTabsTask.IsCompletedSuccessfully)
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            // Every tab is in place now, so tab changes are followed from here on.
                            _lastActivePage = CurrentPage;
                            // These handlers are attached only after setup because
                            // MainPage_CurrentPageChanged reads Tabs[MainPageTab.More], which does
                            // not exist until the tabs are built.
                            CurrentPageChanged += MainPage_CurrentPageChanged;
                            PageReselected += MainPage_PageReselected;
                            await ViewModel.ProcessPendingNavigation();
                        });
                    }
                    else if (setupTabsTask.IsFaulted)
                    {
                        // A canceled task matches neither branch and is neither logged nor
                        // followed by handler setup.
                        MobileApp.Instance.LogException(setupTabsTask.Exception);
                    }
                }
                catch (System.Exception ex)
                {
                    MobileApp.Instance.LogException(ex);
                }
            });
        }

        /// <summary>
        /// Releases every tab's view and detaches all handlers.
        /// </summary>
        public override void Stop()
        {
            base.Stop();

            // Only pages that implement ITalvabexView are cleaned up; any other page in Tabs is
            // left as is.
            foreach (var tab in Tabs)
            {
                if (tab.Value is ITalvabexView view)
                {
                    _viewCreator.CleanupView(view);
                }
            }

            App.Current.SelectedThemeChanged -= SelectedThemeChanged;
            Account.Instance.LoginStateChanged -= LoginStateChanged;
            MobileApp.Instance.SelectedTheaterChanged -= SelectedTheaterChanged;

            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        /// <summary>
        /// Back is handled in three steps: the web view's own history first, then a return to Home,
        /// and otherwise false so the platform handles it. For example, on Movies with no web view,
        /// the app goes to Home and returns true; on Home it returns false.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Until Home is added, Tabs[MainPageTab.Home] would have no entry, so back is left to
            // the platform.
            if (!Tabs.Keys.Contains(MainPageTab.Home))
            {
                return false;
            }

            if (CurrentPage is TalvabexWebViewPage webViewPage)
            {
                if (webViewPage.CanGoBack)
                {
                    webViewPage.WebViewGoBack();
                    return true;
                }
            }

            if (CurrentPage != Tabs[MainPageTab.Home])
            {
                SetActiveTab(MainPageTab.Home);
                return true;
            }

            return false;
        }

        private void LoginStateChanged(object sender, LoginStateChangedArgs e)
        {
            // The Rewards root depends on Account.Instance.IsLoggedIn, so every login change
            // rebuilds that tab.
            SetTabPage(MainPageTab.Rewards, CreateRewardsRoot());
        }

        /// <summary>
        /// Children is indexed by the enum's numeric value, so the MainPageTab order must match the
        /// child order. The icon is set before insertion, so a new page gets its inactive icon. The
        /// replaced page is cleaned up only after it is out of Children, and only if it is an
        /// ITalvabexView.
        /// </summary>
        private void SetTabPage(MainPageTab tab, Page page)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                SetTabIcon(page);

                // Tabs are added in enum order, so a tab not yet shown is the next child.
                var oldPage = (int)tab < Children.Count ? Children[(int)tab] as ITalvabexView : null;

                if ((int)tab < Children.Count)
                    Children[(int)tab] = page;
                else
                    Children.Add(page);
                Tabs[tab] = page;

                // Null when the slot was newly appended or when the page it held is not an
                // ITalvabexView.
                if (oldPage != null)
                {
                    _viewCreator.CleanupView(oldPage);
                }
            });
        }

        private async Task SetupTabs()
        {
            // The Create methods run here on the calling thread; only the insertion into Children
            // is posted to the main thread. The calls go in enum order so that appended pages land
            // at their tab's index.
            if (MobileApp.Instance.Mode == MobileAppMode.Offline)
            {

                SetTabPage(MainPageTab.Home, CreateHomeRoot());
                SetTabPage(MainPageTab.Movies, CreateMoviesRoot());
                SetTabPage(MainPageTab.Theaters, CreateTheatersRoot());
                SetTabPage(MainPageTab.Rewards, CreateRewardsRoot());
                SetTabPage(MainPageTab.More, CreateMoreRoot());
                return;
            }

            SetTabPage(MainPageTab.Home, CreateHomeRoot());
            SetTabPage(MainPageTab.Movies, CreateMoviesRoot());
            SetTabPage(MainPageTab.Theaters, CreateTheatersRoot());
            SetTabPage(MainPageTab.Rewards, CreateRewardsRoot());
            SetTabPage(MainPageTab.More, CreateMoreRoot());
        }

        public Page CreateHomeRoot()
        {
            var home = _viewCreator.CreatePage<HomeViewModel>(false, true);
            // The title also selects the icon in SetTabIcon, so it must match one of that switch's
            // case labels.
            home.Title = "Home";
            home.AutomationId = home.Title;

            return home;
        }

        public Page CreateMoviesRoot()
        {
            Page movies;

            // In offline mode the Movies tab shows the shared offline page instead of the movie
            // list.
            if (MobileApp.Instance.Mode == MobileAppMode.Offline)
            {
                movies = _viewCreator.CreatePage<OfflineViewModel>(false, true);
            }
            else
            {
                movies = _viewCreator.CreatePage<MoviesViewModel>(false, false);
            }

            movies.Title = "Movies";
            movies.AutomationId = movies.Title;

            return movies;
        }

        public Page CreateTheatersRoot()
        {
            Page theaters;

            // With no selected theater the tab shows the theater list (or the offline page); once
            // one is selected it shows that theater's home, titled "Theatre", which SetTabIcon
            // treats the same as "Theatres".
            if (MobileApp.Instance.SelectedTheater == null)
            {
                if (MobileApp.Instance.Mode == MobileAppMode.Offline)
                {
                    theaters = _viewCreator.CreatePage<OfflineViewModel>(false, true);
                }
                else
                {
                    theaters = _viewCreator.CreatePage<TheatersViewModel>(false, false);
                }

                theaters.Title = "Theatres";
            }
            else
            {
                theaters = _viewCreator.CreatePage<TheaterHomeViewModel>(false, false);
                theaters.Title = "Theatre";
            }
            theaters.AutomationId = theaters.Title;

            return theaters;
        }

        public Page CreateRewardsRoot()
        {
            Page rewards;

            // Two conditions choose among four roots: offline and logged in gives offline rewards,
            // offline and logged out gives the offline page, online and logged in gives rewards,
            // and online and logged out gives the rewards info page.
            if (MobileApp.Instance.Mode == MobileAppMode.Offline)
            {
                if (Account.Instance.IsLoggedIn)
                {
                    rewards = _viewCreator.CreatePage<OfflineRewardsViewModel>(false, true);
                }
                else
                {
                    rewards = _viewCreator.CreatePage<OfflineViewModel>(false, true);
                }
            }
            else
            {
                if (Account.Instance.IsLoggedIn)
                {
                    rewards = _viewCreator.CreatePage<MovieRewardsViewModel>(false, false);
                }
                else
                {
                    rewards = _viewCreator.CreatePage<MovieRewardsInfoViewModel>(false, false);
                }
            }

            rewards.Title = "Rewards";
            rewards.AutomationId = rewards.Title;

            return rewards;
        }

        public Page CreateMoreRoot()
        {
            var more = _viewCreator.CreatePage<MoreViewModel>(false, true);
            more.Title = "More";
            more.AutomationId = more.Title;
            return more;
        }

        /// <summary>
        /// Runs on each tab switch: it redraws the old and new icons, mirrors the tab title,
        /// records when More is opened, and initializes a tab's view model on first display.
        /// </summary>
        private void MainPage_CurrentPageChanged(object sender, System.EventArgs e)
        {
            if (CurrentPage != null)
            {
                // Resets the previous tab's icon to inactive. This is skipped before any tab was
                // shown and when that page has since been replaced and is no longer a child.
                if (_lastActivePage != null && this.Children.Contains(_lastActivePage))
                {
                    SetTabIcon(_lastActivePage);
                }

                // The page's own Title follows the selected tab's title.
                Title = CurrentPage.Title;

                SetTabIcon(CurrentPage);
                _lastActivePage = CurrentPage;

                if (CurrentPage == Tabs[MainPageTab.More])
                {
                    Settings.LastTimeMorePageSelected = System.DateTime.Now;
                }

                if (CurrentPage is TalvabexContentPage page)
                {
                    if (page.ViewModel is ITalvabexTabViewModel tabPageViewModel)
                    {
                        // Initialization happens once, the first time the tab is shown; analytics
                        // are tracked on every switch to it.
                        if (!tabPageViewModel.IsInitialized)
                        {
                            tabPageViewModel.Initialize();
                        }

                        tabPageViewModel.TrackAnalytics();
                    }
                }
            }
        }

        private void MainPage_PageReselected(object sender, System.EventArgs e)
        {
            // Selecting the tab that is already shown scrolls it to the top; views that can't
            // scroll ignore the reselection.
            if (CurrentPage is ITalvabexScrollableView view)
            {
                view.ScrollToTop();
                return;
            }
        }

        private void SetTabIcon(Page page)
        {
            // A page counts as active only while it is CurrentPage. SetTabPage calls this before
            // inserting a page, so a new page always starts with its inactive icon. A title
            // matching no case leaves the icon unchanged.
            bool tabIsActive = page == CurrentPage;

            switch (page.Title)
            {
                case "Home":
                    {
                        var icon = tabIsActive ? App.Current.NamedResources.homeTabActiveImage : App.Current.NamedResources.homeTabImage;

                        page.IconImageSource = new FileImageSource() { File = icon };
                        break;
                    }
                case "Movies":
                    {
                        var icon = tabIsActive ? App.Current.NamedResources.moviesTabActiveImage : App.Current.NamedResources.moviesTabImage;

                        page.IconImageSource = new FileImageSource() { File = icon };
                        break;
                    }
                case "Theatres":
                case "Theatre":
                    {
                        var icon = tabIsActive ? App.Current.NamedResources.theatersTabActiveImage : App.Current.NamedResources.theatersTabImage;

                        page.IconImageSource = new FileImageSource() { File = icon };
                        break;
                    }
                case "Rewards":
                    {
                        var icon = tabIsActive ? App.Current.NamedResources.rewardsTabActiveImage : App.Current.NamedResources.rewardsTabImage;

                        page.IconImageSource = new FileImageSource() { File = icon };
                        break;
                    }
                case "More":
                    {
                        var icon = tabIsActive ? App.Current.NamedResources.moreTabActiveImage : App.Current.NamedResources.moreTabImage;

                        page.IconImageSource = new FileImageSource() { File = icon };
                        break;
                    }
            }
        }

        private void SelectedThemeChanged(object sender, AppTheme e)
        {
            // When the app root is a NavigationPage, its bar and every page on its stack are
            // restyled, and then every tab root below.
            if (App.Current.MainPage is NavigationPage navigationPage)
            {
                ApplyThemeToTabPages(navigationPage);
            }

            foreach (var tab in Tabs)
            {
                if (tab.Value is ITalvabexView talvabexView)
                {
                    talvabexView.ApplyTheme(App.Current.SelectedTheme);
                }
            }

            // Of all tab roots, only the online logged-out Rewards page is rebuilt on a theme
            // change; the others are restyled in place by the loop above.
            if (MobileApp.Instance.Mode == MobileAppMode.Online && !Account.Instance.IsLoggedIn)
            {
                SetTabPage(MainPageTab.Rewards, CreateRewardsRoot());
            }
        }

        private void ApplyThemeToTabPages(NavigationPage navigationPage)
        {
            _viewCreator.StyleNavigationPage(navigationPage);

            foreach (var navigationStackPage in navigationPage.Navigation.NavigationStack)
            {
                if (navigationStackPage is ITalvabexView iTalvabexView)
                {
                    iTalvabexView.ApplyTheme(App.Current.SelectedTheme);
                }
            }
        }

        /// <summary>
        /// Switches to the given tab and, when a tag is passed, forwards it to the shown page's tab
        /// view model through GoToTag.
        /// </summary>
        public void SetActiveTab(MainPageTab tab, string tag = null)
        {
            if (Tabs?.Count > 0)
            {
                // Only tabs whose numeric value is below Tabs.Count pass; with five tabs in place,
                // values 0 to 4 are accepted.
                if ((int)tab <= Tabs?.Count - 1)
                {
                    var page = Tabs[tab];

                    if (page != null)
                    {
                        if (CurrentPage != page)
                        {
                            CurrentPage = page;
                        }
                    }

                    // The tag is forwarded even when the tab was already current, so a message can
                    // move within the shown tab.
                    if (!string.IsNullOrEmpty(tag))
                    {
                        if (CurrentPage is ITalvabexView iTalvabexView)
                        {
                            if (iTalvabexView.ViewModel is ITalvabexTabViewModel iSxTabViewModel)
                            {
                                iSxTabViewModel.GoToTag(tag);
                            }
                        }
                    }
                }
            }
        }

        private void SelectedTheaterChanged(object sender, SelectedTheaterChangedArgs e)
        {
            // The root is rebuilt only while it is the theater list; CreateTheatersRoot then picks
            // the list or the theater home according to the new selection.
            if (Tabs[MainPageTab.Theaters] is TheatersPage theatersPage)
            {
                SetTabPage(MainPageTab.Theaters, CreateTheatersRoot());
            }

            // A stack of one means only this root page is visible, so the switch to the Theaters
            // tab won't hide a page pushed on top. It is posted after the tab's new root, which
            // would otherwise replace the shown page and leave the first tab showing.
            if (Application.Current.MainPage.Navigation.NavigationStack.Count < 2)
            {
                MainThread.BeginInvokeOnMainThread(() => SetActiveTab(MainPageTab.Theaters));
            }
        }

        private void OnAppLifeCycleEvent(object r, AppLifeCycleEventMessage message)
        {
            // While the app is asleep, theme changes are not handled; the handler is re-attached
            // on resume, and all other lifecycle events are ignored.
            switch (message.EventThatHappened)
            {
                case AppLifeCycleEvent.OnSleep:
                    App.Current.SelectedThemeChanged -= SelectedThemeChanged;
                    break;
                case AppLifeCycleEvent.OnResume:
                    App.Current.SelectedThemeChanged += SelectedThemeChanged;
                    break;
            }
        }
    }
}
