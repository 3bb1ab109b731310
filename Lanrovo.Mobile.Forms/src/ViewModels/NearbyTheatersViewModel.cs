/*
 * Hosts a child LocateSearchTheatersViewModel in nearby-search mode that does the actual theatre
 * lookup; this class only switches between a busy state, the child's view and an inline try-again
 * panel. Initialize hides the child's search box and passes modal navigation down before loading,
 * and Stop stops the child before itself. TryAgainCommand reruns the same load.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using CommunityToolkit.Mvvm.ComponentModel;
using Shiny.Locations;
using Xamarin.Essentials;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.Enums;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class NearbyTheatersViewModel : TalvabexViewModel
    {
        private const string InlineErrorTitle = "Error loading nearby theatres.";

        public NearbyTheatersViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Nearby";
            // Make a child LocateSearchTheatersViewModel that does the nearby theater search
            LocateSearchTheatersViewModel = new LocateSearchTheatersViewModel(scope, 10, LocateSearchTheaterMode.SearchNearByTheaters, null);
            TryAgainCommand = SetupAsyncCommand(LoadData);
        }

        #region Parent overrides
        public override void Stop()
        {
            LocateSearchTheatersViewModel.Stop();
            base.Stop();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            IsInitialized = false;
            // These are set before LoadData, which initializes the child, so they are in place
            // when the child runs.
            LocateSearchTheatersViewModel.SearchVisible = false;
            LocateSearchTheatersViewModel.InModalNavigation = InModalNavigation;
            await LoadData();
            IsInitialized = true;
        }
        #endregion

        #region Public Methods

        public async Task LoadData()
        {
            try
            {
                // Both panels are hidden while busy, so a retry starts from a clean view.
                ShowLocateSearchTheatersView = false;
                ShowTryAgain = false;
                IsBusy = true;

                // All of the work is done in LocateSearchTheatersViewModel, we just need to call initialize here
                await LocateSearchTheatersViewModel.Initialize();

                ShowTryAgain = false;
                ShowLocateSearchTheatersView = true;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                TryAgainHeaderText = InlineErrorTitle;
                TryAgainHelpText = string.Empty;
                ShowTryAgain = true;
            }
            finally
            {
                IsBusy = false;
                // Raising every property refreshes all bindings at once, including the generated
                // properties below.
                RaiseAllPropertiesChanged();
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The toolkit source generator turns each annotated field into a public property with
        /// change notification, which is why the class is partial.
        /// </summary>
        [ObservableProperty]
        private LocateSearchTheatersViewModel _locateSearchTheatersViewModel;

        [ObservableProperty]
        private bool _showLocateSearchTheatersView;

        #endregion
    }
}
