using System;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;
using Xamarin.Forms;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// Service offering methods for TALVABEX navigation use cases.
    /// </summary>
    public interface ITalvabexNavigationService {
        /// <summary>
        /// Sets the main application page to display the specified ViewModel.
        /// </summary>
        /// <typeparam name="TViewModel">Type of ViewModel to display</typeparam>
        /// <param name="wrappedInNav">Whether to wrap the page in a NavigationPage to immediately enable push navigation on the new page</param>
        /// <returns>A Task representing the navigation activity</returns>
        Task SetMainPage<TViewModel>(bool wrappedInNav = false) where TViewModel : class, ITalvabexViewModel;
        /// <summary>
        /// Sets the main application page to display the specified ViewModel, passing the parameter in to the ViewModel's Init method.
        /// </summary>
        /// <typeparam name="TViewModel">Type of ViewModel to display</typeparam>
        /// <typeparam name="TParameter">Type of the parameter to pass to the ViewModel's Init method</typeparam>
        /// <param name="parameter">A parameter to pass in to the new ViewModel's Init method</param>
        /// <param name="wrappedInNav">Whether to wrap the page in a NavigationPage to immediately enable push navigation on the new page</param>
        /// <returns>A Task representing the navigation activity</returns>
        Task SetMainPage<TViewModel, TParameter>(TParameter parameter, bool wrappedInNav = false) where TViewModel : class, ITalvabexViewModel<TParameter>;

        /// <summary>
        /// Navigates to the page associated with the specified ViewModel, where the page is content of the MainPage.
        /// </summary>
        /// <typeparam name="TViewModel">Type of viewmodel</typeparam>
        /// <param name="animated">Whether to animate the change in page</param>
        /// <returns></returns>
        Task Navigate<TViewModel>(bool animated = true) where TViewModel : class, ITalvabexViewModel;
        /// <summary>
        /// Navigates to the page associated with the specified ViewModel, where the page is content of the MainPage, and
        /// passes a parameter to the ViewModel's Init method.
        /// </summary>
        /// <typeparam name="TViewModel">Type of viewmodel to navigate to</typeparam>
        /// <typeparam name="TParameter">Type of paramter to pass to the ViewModel's Init method</typeparam>
        /// <param name="parameter">Parameter to pass in to the new ViewModel's Init method</param>
        /// <param name="animated">Whether to animate the change in page</param>
        /// <returns></returns>
        Task Navigate<TViewModel, TParameter>(TParameter parameter, bool animated = true) where TViewModel : class, ITalvabexViewModel<TParameter>;
        /// <summary>
        /// Navigates by a unified url string rather than a ViewModel type. Unlike the generic
        /// overloads, no compile-time constraint ties the target to a ViewModel or its Init
        /// parameter type.
        /// </summary>
        Task Navigate(string unifiedUrl);

        /// <summary>
        /// Navigates to the page associated with the specified ViewModel, where the page is inside a new modal external NavigationPage.
        /// </summary>
        /// <typeparam name="TViewModel"></typeparam>
        /// <param name="allowClose"></param>
        /// <returns></returns>
        Task NavigateModal<TViewModel>(bool allowClose = true) where TViewModel : class, ITalvabexViewModel;
        /// <summary>
        /// Navigates to the page associated with the specified ViewModel, where the page is inside a new modal external NavigationPage.
        /// </summary>
        /// <typeparam name="TViewModel"></typeparam>
        /// <param name="parameter"></param>
        /// <param name="allowClose"></param>
        /// <returns></returns>
        Task NavigateModal<TViewModel, TParameter>(TParameter parameter, bool allowClose = true) where TViewModel : class, ITalvabexViewModel<TParameter>;
        /// <summary>
        /// Closes the current modal page.
        /// </summary>
        /// <returns></returns>
        Task DismissModal();

        /// <summary>
        /// Pops navigation until there are no further pages in the stack.
        /// </summary>
        /// <returns></returns>
        Task ClearToRoot();
        /// <summary>
        /// includeRoot and includeTop default to false, which leaves the root and top pages out of
        /// the clear unless the caller asks for them.
        /// </summary>
        Task ClearStack(bool includeRoot = false, bool includeTop = false);
        /// <summary>
        /// Same as above, but against the given INavigation, such as a modal NavigationPage's
        /// stack, rather than the default one.
        /// </summary>
        Task ClearStack(INavigation navigation, bool includeRoot = false, bool includeTop = false);
        /// <summary>
        /// Closes the provided viewmodel's page, either by popping it from the navigation
        /// stack or calling PopModalAsync if the viewmodel is the top of the modal stack
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        Task<bool> Close(ITalvabexViewModel viewModel);
        /// <summary>
        /// Same signature and bool result as Close, so the two can be swapped at a call site.
        /// </summary>
        Task<bool> CloseForcefully(ITalvabexViewModel viewModel);

        /// <summary>
        /// Crawls the application's navigation stacks to search for the specified view model.
        /// </summary>
        /// <typeparam name="TViewModel"></typeparam>
        /// <returns></returns>
        TViewModel FindViewModel<TViewModel>() where TViewModel : class, ITalvabexViewModel;
        /// <summary>
        /// Limits the search to the given INavigation instead of crawling every stack.
        /// </summary>
        TViewModel FindViewModel<TViewModel>(INavigation navigation) where TViewModel : class, ITalvabexViewModel;

        /// <summary>
        /// The page currently shown. It is a Xamarin.Forms Page, so callers can reach its
        /// Navigation directly.
        /// </summary>
        Page ActivePage { get; }
        /// <summary>
        /// Returns whether the application is displaying a modal external NavigationPage and has pushed at least one page on to it's stack.
        /// </summary>
        bool ModalNavigationExists { get; }


        /// <summary>
        /// Sets the active tab and optional specific tag for tabbed appliation home page.
        /// </summary>
        /// <param name="tab">The tab type.</param>
        /// <param name="tag">Any specific sub tag.</param>
        void SetActiveTab(MainPageTab tab, string? tag = null);

        /// <summary>
        /// Returns whether the application is on the root navigation page of the main navigation stack.
        /// </summary>
        bool IsRoot {
            // Get-only, so callers cannot set it. Compare MainNavigationExists, which asks whether
            // pages were pushed rather than where the app stands.
            get;
        }
        /// <summary>
        /// Returns whether the application has pushed at least one page on to it's Main navigation stack.
        /// </summary>
        bool MainNavigationExists {
            // Get-only like IsRoot. Unlike ModalNavigationExists, it concerns the main stack, not
            // the modal one.
            get;
        }
    }
}
