/*
 * Presents one BasicTheater for binding. The address, distance, favorite and selected properties
 * are all computed on each read from the wrapped theater and from the Account and MobileApp
 * singletons. The Theater setter raises a change for all properties, because every derived value
 * depends on _theater. The static factories turn lists of theaters or favorite theaters into
 * ObservableCollections of view models, and ToBasicTheaterList turns them back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.Services;
using FFImageLoading;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TheaterViewModel : TalvabexViewModel
    {
        private BasicTheater _theater;
        public BasicTheater Theater {
            get {
                return _theater;
            }
            // The factories set Theater through an object initializer; the all-properties change
            // makes every derived property rebind.
            protected set {
                _theater = value;
                RaiseAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Computed from Account on every read, so only ToggleFavoriteHandler raises a change for
        /// it here.
        /// </summary>
        public bool IsFavorite
        {
            get
            {
                return Account.Instance.IsFavorite(_theater);
            }
        }

        public bool IsSelected
        {
            get
            {
                // False when either theater is missing; otherwise the two are matched by Id rather
                // than by reference.
                if ((MobileApp.Instance.SelectedTheater == null) || (_theater == null))
                {
                    return false;
                }
                return (MobileApp.Instance.SelectedTheater.Id == _theater.Id);
            }
        }

        public string FullAddress
        {
            get
            {
                if (_theater == null)
                {
                    return string.Empty;
                }
                // Gives the street lines followed by the "City, ST Zip" line, each separated by a
                // newline.
                return StreetAddress + Environment.NewLine + CityStateZip;
            }
        }

        public string StreetAddress
        {
            get
            {
                if (_theater == null)
                {
                    return string.Empty;
                }

                // A null or empty AddressLine2 is left out, so no blank line appears.
                if (string.IsNullOrEmpty(_theater.AddressLine2))
                {
                    return _theater.AddressLine1;
                }
                return _theater.AddressLine1 + Environment.NewLine + _theater.AddressLine2;
            }
        }

        public string CityStateZip
        {
            get
            {
                if (_theater == null)
                {
                    return string.Empty;
                }
                return string.Format("{0}, {1} {2}", _theater.City, _theater.StateAbbreviation, _theater.ZipCode);
            }
        }

        public string CityState
        {
            get
            {
                if (_theater == null)
                {
                    return string.Empty;
                }

                return string.Format("{0}, {1}", _theater.City, _theater.StateAbbreviation);
            }
        }

        public string DistanceCaption
        {
            get
            {
                if (_theater == null)
                {
                    return string.Empty;
                }
                // MobileApp formats the distance from the theater's coordinates.
                return MobileApp.Instance.DistanceString(_theater.Latitude, _theater.Longitude);
            }
        }

        public TheaterViewModel(ILifetimeScope scope) : base(scope)
        {
            ToggleFavorite = SetupAsyncCommand(async () => await ToggleFavoriteHandler(), true, false, TalvabexViewModel.CommandCoordinatorScope.ViewModel);
        }

        public ICommand ToggleFavorite {
            get;
            protected set;
        }

        /// <summary>
        /// The change is raised after the await so that bindings read IsFavorite again from Account
        /// once the toggle completes.
        /// </summary>
        private async Task ToggleFavoriteHandler()
        {
            await Account.Instance.ToggleFavoriteAsync(_theater, this);
            RaisePropertyChanged("IsFavorite");
        }

        public static TheaterViewModel FromBasicTheater(ILifetimeScope scope, BasicTheater theater)
        {
            return new TheaterViewModel(scope) 
            {
                Theater = theater
            };
        }

        public static ObservableCollection<TheaterViewModel> FromBasicTheaterList(ILifetimeScope scope, IEnumerable<BasicTheater> theaters)
        {
            ObservableCollection<TheaterViewModel> viewModels = new ObservableCollection<TheaterViewModel>();
            foreach (BasicTheater theater in theaters)
            {
                viewModels.Add(TheaterViewModel.FromBasicTheater(scope, theater));
            }

            return viewModels;
        }

        public static ObservableCollection<TheaterViewModel> FromFavoriteTheaterList(ILifetimeScope scope, IEnumerable<FavoriteTheater> favoriteTheaters)
        {
            ObservableCollection<TheaterViewModel> viewModels = new ObservableCollection<TheaterViewModel>();
            foreach (FavoriteTheater theater in favoriteTheaters)
            {
                // Each FavoriteTheater is stored directly as the Theater, which works because it
                // can be assigned to BasicTheater.
                viewModels.Add(new TheaterViewModel(scope) { Theater = theater });
            }

            return viewModels;
        }

        /// <summary>
        /// Unwraps the view models in collection order; a null Theater is added to the list as
        /// null.
        /// </summary>
        public static List<BasicTheater> ToBasicTheaterList(ObservableCollection<TheaterViewModel> observableCollection)
        {
            List<BasicTheater> basicTheaters = new List<BasicTheater>();
            foreach (TheaterViewModel viewModel in observableCollection)
            {
                basicTheaters.Add(viewModel.Theater);
            }
            return basicTheaters;
        }
    }
}
