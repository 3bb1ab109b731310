/*
 * Drives page navigation for the Xamarin.Forms app: it replaces the application's main page,
 * pushes pages onto the current stack, and runs a modal navigation stack that later modal requests
 * reuse. Pages are built by the view creator from a view-model type, with or without a parameter,
 * and are cleaned up through it when they are discarded. The shared `_modalNavigation` field
 * decides where pushes, clears and closes go: while it is set, `Navigation` points into the modal
 * stack, and otherwise into the main page's navigation. Closing a view model searches the modal
 * stack before the main stack and stops the view model before its page is removed. The modal close
 * button is re-added whenever the modal stack shrinks back to one page.
 */
using Autofac;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Lanrovo.Mobile.Forms.Services
{
    public class TalvabexNavigationService : ITalvabexNavigationService
    {
        /// <summary>
        /// Used only to resolve the unified-url facade at the moment `Navigate(string)` is called.
        /// </summary>
        private ILifetimeScope _scope;
        private ITalvabexTracer _tracer;
        /// <summary>
        /// Navigation of the NavigationPage pushed by NavigateModal. It is set only after that push
        /// completes and is cleared by DismissModal or when the last modal page is closed.
        /// </summary>
        private INavigation _modalNavigation;
        private ITalvabexViewCreator _viewCreator;

        /// <summary>
        /// The modal stack takes precedence while one is open; otherwise this reads
        /// `App.Current.MainPage`, so both must be set.
        /// </summary>
        protected INavigation Navigation
        {
            get
            {
                if (_modalNavigation != null)
                    return _modalNavigation;
                return App.Current.MainPage.Navigation;
            }
        }
        public bool ModalNavigationExists => _modalNavigation != null;
        /// <summary>
        /// Top of the current stack, or null when the stack is empty.
        /// </summary>
        public Page ActivePage => Navigation?.NavigationStack?.LastOrDefault();
        public bool IsRoot => Navigation != null ? Navigation.IsRoot(ActivePage) : false;

        public bool MainNavigationExists
        {
            get
            {
                // True only when the main page is a NavigationPage whose root page is exactly
                // `Views.MainPage`; any other main page gives false.
                return App.Current?.MainPage is NavigationPage nav ? nav?.RootPage?.GetType() == typeof(Views.MainPage) : false;
            }
        }

        /// <summary>
        /// Looks only at the bottom page of the main page's navigation stack and ignores any modal
        /// stack; returns null when that page is not a MainPage.
        /// </summary>
        public MainPage MainPage
        {
            get
            {
                if (App.Current.MainPage.Navigation != null)
                {
                    if (App.Current.MainPage.Navigation.NavigationStack.FirstOrDefault() is MainPage mainPage)
                        return mainPage;
                }

                return null;
            }
        }

        public TalvabexNavigationService(ILifetimeScope scope, ITalvabexTracer tracer, ITalvabexViewCreator viewCreator)
        {
            _scope = scope;
            _tracer = tracer;
            _viewCreator = viewCreator;
        }

        #region Main Navigation
        /// <summary>
        /// Any open modal is dismissed first so that no modal stack is left over the new root. The
        /// old main page is cleaned up only after the new page has been installed.
        /// </summary>
        public async Task SetMainPage<TViewModel>(bool wrappedInNav = false) where TViewModel : class, ITalvabexViewModel
        {
            if (ModalNavigationExists)
                await DismissModal();

            var prevPage = App.Current.MainPage;
            var page = _viewCreator.CreatePage<TViewModel>(false, true);

            if (wrappedInNav)
                App.Current.MainPage = _viewCreator.CreateNavigationPage(page);
            else
                App.Current.MainPage = page;

            if (prevPage != null)
                CleanupPreviousPage(prevPage);
        }

        /// <summary>
        /// Same sequence as the parameterless overload, except that the parameter is handed to the
        /// view creator when the page is built.
        /// </summary>
        public async Task SetMainPage<TViewModel, TParameter>(TParameter parameter, bool wrappedInNav = false) where TViewModel : class, ITalvabexViewModel<TParameter>
        {
            if (ModalNavigationExists)
                await DismissModal();


            // clean up previous cnkpages
            var prevPage = App.Current.MainPage;
            var page = _viewCreator.CreatePage<TViewModel, TParameter>(parameter, false, true);

            if (wrappedInNav)
                App.Current.MainPage = _viewCreator.CreateNavigationPage(page);
            else
                App.Current.MainPage = page;

            if (prevPage != null)
                CleanupPreviousPage(prevPage);
        }

        /// <summary>
        /// Cleans up a bare view page, or each view page inside a NavigationPage; other page types
        /// and non-view children are left as they are.
        /// </summary>
        private void CleanupPreviousPage(Page page)
        {
            if (page is ITalvabexView view)
            {
                _viewCreator.CleanupView(view);
            }
            else if (page is NavigationPage p)
            {
                foreach (var page2 in p.Pages)
                {
                    if(page2 is ITalvabexView view2)
                    _viewCreator.CleanupView(view2);
                }
            }
        }

        /// <summary>
        /// Does nothing when the bottom page of the main stack is not a MainPage.
        /// </summary>
        public void SetActiveTab(MainPageTab tab, string tag = null)
        {
            if (MainPage == null)
                return;

            MainPage.SetActiveTab(tab, tag);
        }
        #endregion

        /// <summary>
        /// Pushes onto whichever stack `Navigation` resolves to, and tells the creator through the
        /// first flag whether that stack is the modal one.
        /// </summary>
        public async Task Navigate<TViewModel>(bool animated = true) where TViewModel : class, ITalvabexViewModel
        {
            if (Navigation == null)
                throw new Exception("No navigation context to use.");

            // This is a reference comparison, so it is true exactly when a modal stack is open.
            bool modalNavigation = Navigation == _modalNavigation;

            var page = _viewCreator.CreatePage<TViewModel>(modalNavigation, true);
            await Navigation.PushAsync(page, animated);
        }

        public async Task Navigate<TViewModel, TParameter>(TParameter parameter, bool animated = true) where TViewModel : class, ITalvabexViewModel<TParameter>
        {
            if (Navigation == null)
                throw new Exception("No navigation context to use.");

            bool modalNavigation = Navigation == _modalNavigation;

            var page = _viewCreator.CreatePage<TViewModel, TParameter>(parameter, modalNavigation, true);
            await Navigation.PushAsync(page, animated);
        }

        /// <summary>
        /// The facade is resolved from the scope on each call, not held as a field.
        /// </summary>
        public Task Navigate(string unifiedUrl)
        {
            var unifiedUrlNavFacade = _scope.Resolve<ITalvabexUnifiedUrlNavFacade>();

            return unifiedUrlNavFacade.OpenUrl(unifiedUrl);
        }

        /// <summary>
        /// When a modal is already open and its modal stack is non-empty, the page is pushed inside
        /// that modal instead of opening a second one, and a breadcrumb is logged.
        /// </summary>
        public async Task NavigateModal<TViewModel>(bool allowClose = true) where TViewModel : class, ITalvabexViewModel
        {
            if (_modalNavigation != null && Navigation.ModalStack.Count > 0)
            {
                MobileApp.Instance.LeaveBreadcrumb(Enums.BreadcrumbLevel.Level2, "NavigateModal called when modalNavigation exists");
                await Navigate<TViewModel>();
                return;
            }


            // Clearing the field makes `Navigation` fall back to the main page, so the new modal
            // is pushed from there and not from a stale modal stack.
            _modalNavigation = null;
            var page = _viewCreator.CreatePage<TViewModel>(true, true);
            if (allowClose)
            {
                AddModalCloseButton(page);
            }

            var navPage = _viewCreator.CreateNavigationPage(page);
            // After a pop inside the modal, CheckModalCloseButton re-adds the close button if only
            // one page is left.
            navPage.Popped += ModalNavPopped;
            _modalAllowClose = allowClose;
            await Navigation.PushModalAsync(navPage);
            // Assigned after the push so that the push itself still goes through the main page's
            // navigation.
            _modalNavigation = navPage.Navigation;
        }

        /// <summary>
        /// Same flow as the parameterless overload; in the reuse branch the parameter is passed on
        /// to the push.
        /// </summary>
        public async Task NavigateModal<TViewModel, TParameter>(TParameter parameter, bool allowClose = true) where TViewModel : class, ITalvabexViewModel<TParameter>
        {
            if (_modalNavigation != null && Navigation.ModalStack.Count > 0)
            {
                MobileApp.Instance.LeaveBreadcrumb(Enums.BreadcrumbLevel.Level2, "NavigateModal with TParameter called when modalNavigation exists");
                await Navigate<TViewModel, TParameter>(parameter, true);
                return;
            }

            _modalNavigation = null;
            var page = _viewCreator.CreatePage<TViewModel, TParameter>(parameter, true, true);
            if (allowClose)
            {
                AddModalCloseButton(page);
            }

            var navPage = _viewCreator.CreateNavigationPage(page);
            navPage.Popped += ModalNavPopped;
            _modalAllowClose = allowClose;
            await Navigation.PushModalAsync(navPage);
            _modalNavigation = navPage.Navigation;
        }

        /// <summary>
        /// Remembers the `allowClose` value of the current modal so that CheckModalCloseButton can
        /// honour it later.
        /// </summary>
        private bool _modalAllowClose = true;

        private void ModalNavPopped(object sender, NavigationEventArgs e)
        {
            CheckModalCloseButton();
        }

        /// <summary>
        /// Adds the close button only when a modal is open, closing is allowed, and the modal stack
        /// is back to its single page. AddModalCloseButton prevents a second button.
        /// </summary>
        public void CheckModalCloseButton()
        {
            if (_modalNavigation == null || _modalAllowClose == false)
                return;

            if (_modalNavigation.NavigationStack.Count == 1)
            {
                var firstPage = _modalNavigation.NavigationStack[0];
                AddModalCloseButton(firstPage);
            }
        }

        public void AddModalCloseButton(Page page)
        {
            // The button is recognised by its text, so a page that already has a "Close" item gets
            // no second one.
            if (page.ToolbarItems.FirstOrDefault(x => x.Text == "Close") != null)
                return;

            // A local async void function, because ToolbarItem takes a plain action; DismissModal
            // catches and logs its own exceptions.
            async void act()
            {
                await DismissModal();
            }

            // The icon comes from the app's named resources, which requires `App.Current` to be an
            // `App`.
            page.ToolbarItems.Add(new ToolbarItem("Close",
                (App.Current as App).NamedResources.closeIcon,
                act));
        }

        /// <summary>
        /// Cleans up every view in the current stack, which is the modal stack when one is open,
        /// then pops the modal and clears the field. Exceptions are logged, not rethrown; if one
        /// occurs before the field is cleared, the field keeps its old value.
        /// </summary>
        public async Task DismissModal()
        {
            try
            {
                foreach (var page in Navigation.NavigationStack)
                {
                    if (page is ITalvabexView talvabexPage)
                    {
                        _viewCreator.CleanupView(talvabexPage);
                    }
                }

                if (Navigation.ModalStack?.Any() == true)
                    await Navigation.PopModalAsync(true);

                _modalNavigation = null;
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }

        /// <summary>
        /// Leaves only the root page. For example, [A,B,C,D] becomes [A,D] after the removals, and
        /// the pop then leaves [A].
        /// </summary>
        public async Task ClearToRoot()
        {
            await ClearStack(false, true);
        }

        /// <summary>
        /// After clearing a modal stack, the close button may be needed again on the page that
        /// remains.
        /// </summary>
        public async Task ClearStack(bool includeRoot = false, bool includeTop = false)
        {
            await ClearStack(Navigation, includeRoot, includeTop);

            if (_modalNavigation != null)
                CheckModalCloseButton();
        }

        /// <summary>
        /// The loop never removes the top page; that page goes only through the final pop when
        /// includeTop is set. For example, [A,B,C] with both flags false becomes [A,C]. For an
        /// empty stack `Take(-1)` yields nothing.
        /// </summary>
        public async Task ClearStack(INavigation navigation, bool includeRoot = false, bool includeTop = false)
        {
            var stack = navigation.NavigationStack;

            var popThisStack = stack.Take(stack.Count - 1);

            // Reverse buffers the pages before yielding them, so removing pages inside the loop
            // does not disturb the enumeration, and pages are removed from the top down.
            foreach (var page in popThisStack.Reverse())
            {
                if (page == stack[0] && !includeRoot)
                    continue;
                else
                    navigation.RemovePage(page);
            }

            if (includeTop)
                await navigation.PopAsync();
        }

        public Task<bool> Close(ITalvabexViewModel viewModel)
        {
            return CloseHelper(viewModel, false);
        }

        public Task<bool> CloseForcefully(ITalvabexViewModel viewModel)
        {
            // A forced close happens only on iOS; on other platforms this behaves like Close.
            bool closeForcefully =Device.RuntimePlatform == Device.iOS;
            return CloseHelper(viewModel, closeForcefully);
        }

        /// <summary>
        /// A page found in the modal stack wins. Otherwise the main page's stack is searched. The
        /// result is false when the view model is not found or its page is the root of the main
        /// stack.
        /// </summary>
        public async Task<bool> CloseHelper(ITalvabexViewModel viewModel, bool closeForcefully)
        {
            if (_modalNavigation != null)
            {
                if(await TryCloseViewModelInModal(viewModel, _modalNavigation, closeForcefully))
                {
                    CheckModalCloseButton();
                    return true;
                }
            }

            if (await TryCloseViewModel(viewModel, App.Current.MainPage.Navigation, closeForcefully))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matches the first page, from the bottom up, whose view model is the same instance. The
        /// root page is never closed.
        /// </summary>
        private async Task<bool> TryCloseViewModel(ITalvabexViewModel viewModel, INavigation navigation, bool closeForcefully)
        {


            var navigationStack = navigation.NavigationStack.ToList();

            foreach (var page in navigationStack)
            {
                var page2 = page as ITalvabexView;

                if (viewModel == page2.ViewModel)
                {
                    if (navigation.IsRoot(page) == true)
                        return false;

                    // A forced close of the top page pops it instead of removing it, with the
                    // PopRequested handler attached only for that pop.
                    if (closeForcefully == true && page == navigationStack.Last())
                    {
                        
                        page2.ViewModel.Stop();

                        // The cast requires the page's parent to be a NavigationPage.
                        var pgNavPage = (NavigationPage)page.Parent;

                        pgNavPage.PopRequested += NavPage_PopRequested;
                        try
                        {
                            await navigation.PopAsync();
                        }
                        finally
                        {
                            // Detached in finally so that the handler never affects other pops on
                            // the same NavigationPage.
                            pgNavPage.PopRequested -= NavPage_PopRequested;
                        }

                        return true;
                    }

                    // The view model is stopped before its page leaves the stack.
                    page2.ViewModel.Stop();

                    if (closeForcefully == true)
                    {
                        var pgNavPage = (NavigationPage)page.Parent;

                        pgNavPage.PopRequested += NavPage_PopRequested;
                        try
                        {
                            navigation.RemovePage(page);
                        }
                        finally
                        {
                            pgNavPage.PopRequested -= NavPage_PopRequested;
                        }
                    }
                    else
                    {
                        navigation.RemovePage(page);
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike the main-stack version there is no root check: closing the only page in the modal
        /// pops the whole modal and clears `_modalNavigation`.
        /// </summary>
        private async Task<bool> TryCloseViewModelInModal(ITalvabexViewModel viewModel, INavigation navigation, bool closeForcefully)
        {
            var navigationStack = navigation.NavigationStack.ToList();

            foreach (var page in navigationStack)
            {
                var page2 = page as ITalvabexView;
                if (viewModel == page2.ViewModel)
                {
                    // close modal
                    if (navigation.NavigationStack.Count == 1)
                    {
                        page2.ViewModel.Stop();

                        await navigation.PopModalAsync();

                        _modalNavigation = null;
                    }
                    else
                    {
                        page2.ViewModel.Stop();

                        if (closeForcefully == true)
                        {
                            var pgNavPage = (NavigationPage)page.Parent;
                            pgNavPage.PopRequested += NavPage_PopRequested;
                            try
                            {
                                navigation.RemovePage(page);
                            }
                            finally
                            {
                                pgNavPage.PopRequested -= NavPage_PopRequested;
                            }
                        }
                        else
                        {
                            navigation.RemovePage(page);
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the request's Task; the handler is attached only around the forced removals and
        /// pops above.
        /// </summary>
        private void NavPage_PopRequested(object sender, NavigationRequestedEventArgs eventArgs)
        {
            eventArgs.Task = null;
        }


        /// <summary>
        /// Searches the open modal stack first and then the main page's stack, and returns null if
        /// neither has a match.
        /// </summary>
        public TViewModel FindViewModel<TViewModel>() where TViewModel : class, ITalvabexViewModel
        {
            TViewModel output = null;
            if (_modalNavigation != null)
            {
                output = FindViewModel<TViewModel>(_modalNavigation);
                if (output != null)
                    return output;
            }
            return FindViewModel<TViewModel>(App.Current.MainPage.Navigation);
        }

        public TViewModel FindViewModel<TViewModel>(INavigation navigation) where TViewModel : class, ITalvabexViewModel
        {
            // Searches from the bottom up, so the lowest matching page wins.
            var navigationStack = navigation.NavigationStack.ToList();
            foreach (var view in navigationStack)
            {
                var page = view as ITalvabexView;
                if (page.ViewModel is TViewModel)
                    return page.ViewModel as TViewModel;
            }
            return null;
        }

        /// <summary>
        /// In builds without DEBUG defined, calls to this method are dropped together with the
        /// evaluation of their arguments.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void TraceDebug(string message, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null)
        {
            _tracer.TraceDebug(GetType().Name, $"{memberName}: {message}");
        }

        /// <summary>
        /// Produces text shaped like "{type=..., hash=..., NavigationStack=[NavigationPage(X), Y]},
        /// ModalStack=(empty)", with the closing brace placed before the modal stack.
        /// </summary>
        private string DescribeNavigation(INavigation navigation)
        {
            if (navigation == null)
            {
                return "(null)";
            }
            return $"{{type={navigation.GetType().FullName}, hash={navigation.GetHashCode()}" +
                $", NavigationStack=" +
                DescribePageStack(navigation.NavigationStack) +
                $"}}, ModalStack=" +
                DescribePageStack(navigation.ModalStack);
        }

        /// <summary>
        /// An empty list gives "(empty)"; otherwise the page descriptions are joined with ", "
        /// inside brackets.
        /// </summary>
        private string DescribePageStack(System.Collections.Generic.IReadOnlyList<Page> pages)
        {
            string stackDescription = string.Empty;

            if (pages.Any() == true)
            {
                foreach (var page in pages)
                {
                    if (stackDescription.Length > 0)
                        stackDescription += ", ";

                    stackDescription += DescribePage(page);
                }

                stackDescription = "[" + stackDescription + "]";
            }
            else
            {
                stackDescription += "(empty)";
            }

            return stackDescription;
        }

        /// <summary>
        /// A NavigationPage is described by its current page only, not by its whole stack.
        /// </summary>
        private string DescribePage(Page page)
        {
            string output;

            if (page is NavigationPage navPage)
            {
                output = $"NavigationPage({DescribeSimplePage(navPage.CurrentPage)})";
            }
            else
            {
                output = DescribeSimplePage(page);
            }
            return output;
        }

        private string DescribeSimplePage(Page page)
        {
            if (page == null)
            {
                return "(null)";
            }
            return page.GetType().Name;
        }
    }
}
