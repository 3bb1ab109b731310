/*
 * Keeps a list of favorite theatre items in step with the signed-in account. The list is rebuilt
 * from Account.Instance.Favorites on Initialize and on every login state change, and it is patched
 * in place whenever a favorite is toggled anywhere. Both account events are subscribed in the
 * constructor and unsubscribed in Stop, so until Stop runs the account's events still reference
 * this view model. ShowEmptyList drives the empty-state view and is raised again after each list
 * change, because adding or removing items does not go through the FavoriteTheaters setter.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Autofac;
using Xamarin.Forms;
using System.Linq;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Enums;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class FavoriteTheatersViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        private ObservableCollection<TheaterItemViewModel> _favoriteTheaters;

        public string EmptyListTitle { get { return "No Favorite Theatres"; } }
        public string EmptyListMessage { get { return "Looks like you haven't favorited any theatres yet. Tap the star on any theatre to add it to your favorites."; } }
        public string CTAButtonText { get { return "Find Theatres"; } }
        /// <summary>
        /// The null-conditional makes this false when no collection is set, so only an existing,
        /// empty collection shows the empty state.
        /// </summary>
        public bool ShowEmptyList => FavoriteTheaters?.Count == 0;

        public ObservableCollection<TheaterItemViewModel> FavoriteTheaters
        {
            get => _favoriteTheaters;
            protected set
            {
                _favoriteTheaters = value;
                RaisePropertyChanged(nameof(FavoriteTheaters));
                // ShowEmptyList depends on the collection, so replacing the collection must also
                // notify that binding.
                RaisePropertyChanged(nameof(ShowEmptyList));
            }
        }

        /// <summary>
        /// findTheatersCommand comes from the caller and may be null, in which case FindTheaters
        /// stays null.
        /// </summary>
        public FavoriteTheatersViewModel(ILifetimeScope scope, ICommand findTheatersCommand = null) : base(scope)
        {
            Title = "Favorites";
            FavoriteTheaters = new ObservableCollection<TheaterItemViewModel>();
            MakeThreadSafe(FavoriteTheaters);

            TheaterPicked = SetupCommand<TheaterViewModel>(TheaterPickedHandler);
            FindTheaters = findTheatersCommand;

            Account.Instance.FavoriteTheaterToggled += OnFavoriteTheaterToggled;
            Account.Instance.LoginStateChanged += OnLoginStateChanged;
        }

        #region State management

        public override async Task Initialize()
        {
            await base.Initialize();
            // The flag is reset after base initialization so it stays false while favorites load.
            IsInitialized = false;
            await LoadData();
            IsInitialized = true;
        }

        public override void Stop()
        {
            base.Stop();

            Account.Instance.FavoriteTheaterToggled -= OnFavoriteTheaterToggled;
            Account.Instance.LoginStateChanged -= OnLoginStateChanged;
        }

        #endregion

        #region Public properties and methods
        public Task LoadData()
        {
            // Builds a new collection rather than editing the current one; each item inherits this
            // view model's InModalNavigation, which items added by the toggle handler do not set.
            FavoriteTheaters = new ObservableCollection<TheaterItemViewModel>(Account.Instance.Favorites.Select(x => new TheaterItemViewModel(Scope, x, false, TheaterItemNavigationMode.New) { InModalNavigation = InModalNavigation }));
            // The new collection replaces the earlier one, so it needs the same thread-safety
            // setup again.
            MakeThreadSafe(FavoriteTheaters);
            // The work is synchronous, and returning a Task lets callers await it like other
            // loaders.
            return Task.CompletedTask;
        }
        #endregion

        #region Command handlers

        public ICommand TheaterPicked { get; protected set; }

        private void TheaterPickedHandler(TheaterViewModel viewModel)
        {
            // Picking a theatre only records it on the app-wide MobileApp instance; no navigation
            // happens here.
            MobileApp.Instance.SelectedTheater = viewModel.Theater;
        }

        public ICommand FindTheaters { get; protected set; }

        #endregion

        #region Event handlers
        private void OnFavoriteTheaterToggled(object sender, FavoriteTheaterToggledArgs e)
        {
            // Items are matched by Theater.Id, so an item whose Theater object differs from
            // e.Theater still counts as the same theatre.
            var existingTheater = FavoriteTheaters.FirstOrDefault(x => x.Theater.Id == e.Theater.Id);
            if (existingTheater != null)
            {
                if (e.IsFavorite)
                {
                    // The theater is already in the list, so only its favorite state needs to be refreshed
                    existingTheater.RaisePropertyChanged("IsFavorite");
                }
                else if (!e.IsFavorite && existingTheater != e.Sender)
                {
                    // We only want to remove the theater from the favorites list if it wasn't the message sender
                    FavoriteTheaters.Remove(existingTheater);
                }
            }
            else
            {
                // The following variable makes sonarqube happy that we aren't ignoring the added theater,
                // to make things less confusing for someone viewing this class later
                TheaterItemViewModel newTheater = new TheaterItemViewModel(Scope, e.Theater, false, TheaterItemNavigationMode.New);
                FavoriteTheaters.Add(newTheater);
            }

            // Adding or removing items doesn't go through the collection's property setter, so we need to manually update the empty list flag here
            RaisePropertyChanged(nameof(ShowEmptyList));
        }

        /// <summary>
        /// Rebuilds the whole list from the account so the favorites follow a sign-in or sign-out.
        /// </summary>
        private async void OnLoginStateChanged(object sender, LoginStateChangedArgs e)
        {
            await LoadData();
            RaisePropertyChanged(nameof(ShowEmptyList));
        }
        #endregion
    }
}
