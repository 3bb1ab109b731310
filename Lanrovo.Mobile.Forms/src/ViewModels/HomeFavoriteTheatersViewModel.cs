/*
 * Shows up to five of the account's favorite theaters on the home page and keeps that short list
 * in step with the account. LoadData rebuilds the list from the account favorites. Favorite-toggle
 * events add, remove or refresh single entries, and login changes trigger a full rebuild.
 * ShowFavorites and NavigateCaption are recomputed after each change so the section hides when
 * empty. Stop unhooks the account events subscribed in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Enums;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using System.Diagnostics.CodeAnalysis;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class HomeFavoriteTheatersViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        private bool _showFavorites;
        private ObservableCollection<TheaterItemViewModel> _favoriteTheaters;

        /// <summary>
        /// The caption uses the total favorites count, not the five shown. With 6 favorites it
        /// reads View All Favorite Theatres; with 5 or fewer it reads Find Nearby Theatres.
        /// </summary>
        public string NavigateCaption => Account.Instance.Favorites.Count <= 5 ? "Find Nearby Theatres" : "View All Favorite Theatres";

        public bool ShowFavorites
        {
            get { return _showFavorites; }
            protected set
            {
                _showFavorites = value;
                RaisePropertyChanged(nameof(ShowFavorites));
            }
        }

        public ObservableCollection<TheaterItemViewModel> FavoriteTheaters
        {
            get { return _favoriteTheaters; }
            protected set
            {
                _favoriteTheaters = value;
                RaisePropertyChanged(nameof(FavoriteTheaters));
                // Replacing the collection also re-raises the caption so it updates together with
                // the list.
                RaisePropertyChanged(nameof(NavigateCaption));
            }
        }

        public HomeFavoriteTheatersViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Your Favorite Theatres";
            FavoriteTheaters = new ObservableCollection<TheaterItemViewModel>();
            MakeThreadSafe(FavoriteTheaters);
            NavigateCommand = SetupAsyncCommand<TheaterViewModel>(NavigateHandler);
            Account.Instance.FavoriteTheaterToggled += OnFavoriteTheaterToggled;
            Account.Instance.LoginStateChanged += OnLoginStateChanged;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // IsInitialized stays false while LoadData runs and becomes true once it completes.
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

        public Task LoadData()
        {
            // Take(5) keeps the first five favorites in account order, while NavigateCaption still
            // counts all of them.
            FavoriteTheaters = new ObservableCollection<TheaterItemViewModel>(Account
                .Instance.Favorites.Select(x =>
                    new TheaterItemViewModel(Scope, x, false, TheaterItemNavigationMode.New))
                .Take(5));

            // Each new collection instance is passed to MakeThreadSafe, as in the constructor.
            MakeThreadSafe(FavoriteTheaters);

            ShowFavorites = FavoriteTheaters.Count > 0;

            // Runs synchronously; the Task return fits awaiting callers.
            return Task.CompletedTask;
        }

        public ICommand NavigateCommand { get; protected set; }

        private async Task NavigateHandler(TheaterViewModel viewModel)
        {
            // Opens the theaters modal with the nearby tag preselected.
            await NavigateModal<TheatersViewModel, TheatersViewModel.Parameters>(
                new TheatersViewModel.Parameters() { SelectedTag = "NearbyTag" });
        }

        private void OnFavoriteTheaterToggled(object sender, FavoriteTheaterToggledArgs e)
        {
            // Matches by theater id, so the entry is found even when the event comes from a
            // different view model for the same theater.
            var item = FavoriteTheaters.FirstOrDefault(x => x.Theater.Id == e.Theater.Id);
            if (item != null)
            {
                if (e.IsFavorite)
                {
                    // The theater is already listed and still a favorite, so only its IsFavorite
                    // binding is refreshed.
                    item.RaisePropertyChanged("IsFavorite");
                }
                else if (!e.IsFavorite && item != e.Sender)
                {
                    FavoriteTheaters.Remove(item);
                }
            }
            else if (e.IsFavorite && FavoriteTheaters.Count < 5)
            {
                FavoriteTheaters.Add(new TheaterItemViewModel(Scope, e.Theater, false, TheaterItemNavigationMode.New));
            }

            ShowFavorites = FavoriteTheaters.Count > 0;
            RaisePropertyChanged(nameof(NavigateCaption));
        }

        private async void OnLoginStateChanged(object sender, LoginStateChangedArgs e)
        {
            // A login change can replace the whole favorites set, so the list is rebuilt rather
            // than patched.
            await LoadData();
            ShowFavorites = FavoriteTheaters.Count > 0;
            RaisePropertyChanged(nameof(NavigateCaption));
        }
    }
}
