/*
 * Builds views for view models resolved from the Autofac lifetime scope and ties navigation pages
 * to view cleanup. Each public create method calls a private CreateView, which resolves the view,
 * applies the current theme, resolves and configures the view model, binds it and optionally
 * initializes it. The public method then checks that the result is a Page or ContentView. Pages
 * also get a blank back-button title and the theme's toolbar icon color. Navigation pages made by
 * CreateNavigationPage call CleanupView when a page is popped, stopping the view and then its view
 * model.
 */
using System;
using Autofac;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Services
{
    public class TalvabexViewCreator : ITalvabexViewCreator
    {
        private ILifetimeScope _scope;
        private ITalvabexTracer _tracer;

        public TalvabexViewCreator(ILifetimeScope scope, ITalvabexTracer tracer)
        {
            _scope = scope;
            _tracer = tracer;
        }

        public Page CreatePage<TViewModel>(bool inModalNavigation = false, bool initialize = true) where TViewModel : class, ITalvabexViewModel
        {
            try
            {
                var view = CreateView<TViewModel>(inModalNavigation, initialize);
                // A view of the wrong kind throws here, and the catch below wraps that exception
                // as well. Callers therefore see "Error creating Page" with the type mismatch as
                // its inner exception.
                if (!(view is Page page))
                {
                    throw new Exception($"View {view.GetType().Name} associated with {typeof(TViewModel).Name} type is not a Page.");
                }
                // In Xamarin.Forms the back-button title set on a page is shown on the page pushed
                // above it, so pages built here leave that button's text empty.
                NavigationPage.SetBackButtonTitle(page, string.Empty);
                NavigationPage.SetIconColor(page, App.Current.NamedResources.toolbarIconColor);
                return page;
            }
            catch (Exception e)
            {
                // Any failure inside the try, including a failed Resolve or an exception from
                // Initialize, is rethrown with the view model's name, and the original is kept as
                // the inner exception.
                throw new Exception($"Error creating Page for {typeof(TViewModel).Name}. See inner exception for details.", e);
            }
        }
        public Page CreatePage<TViewModel, TParameter>(TParameter parameter, bool inModalNavigation = false, bool initialize = true) where TViewModel : class, ITalvabexViewModel<TParameter>
        {
            try
            {
                var view = CreateView<TViewModel, TParameter>(parameter, inModalNavigation, initialize);
                if (!(view is Page page))
                {
                    throw new Exception($"View {view.GetType().Name} associated with {typeof(TViewModel).Name} type is not a Page.");
                }
                NavigationPage.SetBackButtonTitle(page, string.Empty);
                NavigationPage.SetIconColor(page, App.Current.NamedResources.toolbarIconColor);
                return page;
            }
            catch (Exception e)
            {
                throw new Exception($"Error creating Page for {typeof(TViewModel).Name}. See inner exception for details.", e);
            }
        }

        public ContentView CreateContentView<TViewModel>() where TViewModel : class, ITalvabexViewModel
        {
            try
            {
                // Content views always use the defaults: not modal, and initialized.
                var view = CreateView<TViewModel>();
                if (!(view is ContentView contentView))
                {
                    throw new Exception($"View {view.GetType().Name} associated with {typeof(TViewModel).Name} type is not a ContentView.");
                }
                return contentView;
            }
            catch (Exception e)
            {
                throw new Exception($"Error creating ContentView for {typeof(TViewModel).Name}. See inner exception for details.", e);
            }
        }

        public ContentView CreateContentView<TViewModel, TParameter>(TParameter parameter) where TViewModel : class, ITalvabexViewModel<TParameter>
        {
            try
            {
                var view = CreateView<TViewModel, TParameter>(parameter);
                if (!(view is ContentView contentView))
                {
                    throw new Exception($"View {view.GetType().Name} associated with {typeof(TViewModel).Name} type is not a ContentView.");
                }
                return contentView;
            }
            catch (Exception e)
            {
                throw new Exception($"Error creating ContentView for {typeof(TViewModel).Name}. See inner exception for details.", e);
            }
        }

        private ITalvabexView CreateView<TViewModel>(bool inModalNavigation = false, bool initialize = true) where TViewModel : class, ITalvabexViewModel
        {
            // The view is resolved and themed before the view model exists. The view model then
            // gets InModalNavigation and is assigned to the view before Initialize, so Initialize
            // runs with both already set. With initialize false, Initialize is not called here.
            var view = _scope.Resolve<ITalvabexView<TViewModel>>();
            view.ApplyTheme(App.Current.SelectedTheme);
            var viewModel = _scope.Resolve<TViewModel>();
            viewModel.InModalNavigation = inModalNavigation;
            view.ViewModel = viewModel;
            if (initialize)
            {
                viewModel.Initialize();
            }
            return view;
        }

        private ITalvabexView CreateView<TViewModel, TParameter>(TParameter parameter, bool inModalNavigation = false, bool initialize = true) where TViewModel : class, ITalvabexViewModel<TParameter>
        {
            var view = _scope.Resolve<ITalvabexView<TViewModel>>();
            view.ApplyTheme(App.Current.SelectedTheme);
            var viewModel = _scope.Resolve<TViewModel>();
            viewModel.InModalNavigation = inModalNavigation;
            // Prepare receives the parameter before the view model is bound to the view and before
            // Initialize, so both see the prepared state.
            viewModel.Prepare(parameter);
            view.ViewModel = viewModel;
            if (initialize)
            {
                viewModel.Initialize();
            }
            return view;
        }

        public NavigationPage CreateNavigationPage(Page page)
        {
            var navigationPage = new NavigationPage(page);
            // Only navigation pages created here get the Popped handler; a NavigationPage styled
            // through StyleNavigationPage alone gets no cleanup on pop.
            navigationPage.Popped += PagePopped;
            StyleNavigationPage(navigationPage);
            return navigationPage;
        }

        public void StyleNavigationPage(NavigationPage navigationPage)
        {
            navigationPage.BarBackgroundColor = App.Current.NamedResources.toolbarBackgroundColor;
            navigationPage.BarTextColor = App.Current.NamedResources.toolbarTextColor;
            // Only pages already on the stack are recolored here; later pages made by CreatePage
            // set the icon color themselves.
            foreach (var page in navigationPage.Pages)
            {
                NavigationPage.SetIconColor(page, App.Current.NamedResources.toolbarIconColor);
            }
        }

        /// <summary>
        /// Pages that are not ITalvabexView are popped without any cleanup.
        /// </summary>
        private void PagePopped(object sender, NavigationEventArgs e)
        {
            if(e.Page is ITalvabexView talvabexView)
            {
                CleanupView(talvabexView);
            }
        }

        /// <summary>
        /// Stops the view before its view model, if it has one.
        /// </summary>
        public void CleanupView(ITalvabexView view)
        {
            _tracer.TraceDebug(nameof(TalvabexViewCreator), $"CleanupView() called for {view.GetType().Name}");
            view.Stop();
            view.ViewModel?.Stop();
        }
    }
}
