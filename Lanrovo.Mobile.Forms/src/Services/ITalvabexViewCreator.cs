using System.Runtime.CompilerServices;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;
using Xamarin.Forms;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// Service that can create pages for ViewModels and handles managing the lifecycle of ViewModels associated with Views.
    /// </summary>
    public interface ITalvabexViewCreator {
        /// <summary>
        /// Creates a page registered to display the specified ViewModel.
        /// </summary>
        /// <typeparam name="TViewModel">The type of ViewModel to bind to the created Page.</typeparam>
        /// <param name="inModalNavigation">Determines whether to instantiate the page within an external modal NavigationPage</param>
        /// <param name="initialize">Whether to initialize the ViewModel as well</param>
        /// <returns></returns>
        Page CreatePage<TViewModel>(bool inModalNavigation = false, bool initialize = true) where TViewModel : class, ITalvabexViewModel;
        /// <summary>
        /// Creates a page registered to display the specified ViewModel.
        /// </summary>
        /// <typeparam name="TViewModel">The type of ViewModel to bind to the created Page.</typeparam>
        /// <typeparam name="TParameter">The type of the parameter that the ViewModel's Init method takes.</typeparam>
        /// <param name="parameter">The parameter to pass to the viewmodel's Init method.</param>
        /// <param name="inModalNavigation">Determines whether to instantiate the page within an external modal NavigationPage</param>
        /// <param name="initialize">Whether to initialize the ViewModel as well</param>
        /// <returns></returns>
        Page CreatePage<TViewModel, TParameter>(TParameter parameter, bool inModalNavigation = false, bool initialize = true) where TViewModel : class, ITalvabexViewModel<TParameter>;

        /// <summary>
        /// Creates a content view (as opposed to a Page) registered to display the specified ViewModel.
        /// </summary>
        /// <typeparam name="TViewModel">The type of ViewModel to bind to the created ContentView.</typeparam>
        /// <returns></returns>
        ContentView CreateContentView<TViewModel>() where TViewModel : class, ITalvabexViewModel;
        /// <summary>
        /// Creates a content view (as opposed to a Page) registered to display the specified ViewModel.
        /// </summary>
        /// <typeparam name="TViewModel">The type of ViewModel to bind to the created ContentView</typeparam>
        /// <typeparam name="TParameter">The type of the parameter the ViewModel's Init method takes.</typeparam>
        /// <param name="parameter">The parameter to pass to the viewmodel's Init method.</param>
        /// <returns></returns>
        ContentView CreateContentView<TViewModel, TParameter>(TParameter parameter) where TViewModel : class, ITalvabexViewModel<TParameter>;

        /// <summary>
        /// Takes an already created Page, such as one from CreatePage, and returns a NavigationPage
        /// that hosts it, which enables push navigation from that page.
        /// </summary>
        NavigationPage CreateNavigationPage(Page page);

        /// <summary>
        /// Acts on the given NavigationPage in place and returns nothing, so the same instance
        /// stays in use.
        /// </summary>
        void StyleNavigationPage(NavigationPage navigationPage);

        /// <summary>
        /// Counterpart to CreatePage and CreateContentView. Views this service created go here when
        /// discarded, since the service manages the lifecycle of their ViewModels.
        /// </summary>
        void CleanupView(ITalvabexView view);
    }
}
