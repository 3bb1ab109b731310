/*
 * Drives a movie sort-and-filter screen. Initialize loads filter categories through MoviesClient
 * into AllFilters and pre-checks any item that matches the Items passed to Prepare. It also copies
 * those checked items into UserSelectedFilterCategories. The checkbox and radio commands then
 * toggle items in that selection and set the sort type, and ClearFilters resets both. ApplyFilters
 * passes the selection and sort type to the caller's completion handler and closes the screen.
 * Prepare must run before LoadData for preselection to work, because ItemSelected reads
 * _parameters while the items are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Models;
using Lanrovo.Mobile.Forms.Services;
using CommunityToolkit.Mvvm.Input;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class SortFilterMoviesViewModel : TalvabexViewModel<SortFilterMoviesViewModel.Parameters>, ICloseOnSignOut
    {
        private List<FilterCategory> _allFilters;
        public List<FilterCategory> AllFilters
        {
            get => _allFilters;
            set => SetProperty(ref _allFilters, value);
        }

        private List<FilterCategory> _userSelectedFilterCategories;
        public List<FilterCategory> UserSelectedFilterCategories
        {
            get => _userSelectedFilterCategories;
            private set => SetProperty(ref _userSelectedFilterCategories, value);
        }

        /// <summary>
        /// Flat list that pairs each loaded item with its category name. LoadData only appends to
        /// it. CheckBoxChanged uses the first pair whose item Value matches to find which category
        /// an item belongs to.
        /// </summary>
        private List<KeyValuePair<string, Item>> _lookupFilters;

        private SortType _userSelectedSortType;
        public SortType UserSelectedSortType
        {
            get => _userSelectedSortType;
            private set => SetProperty(ref _userSelectedSortType, value);
        }

        public ICommand CheckBoxChangedCommand { get; set; }

        public ICommand RadioButtonCheckedCommand { get; set; }

        public ICommand ClearFiltersCommand { get; set; }

        public ICommand ApplyFiltersCommand { get; set; }

        private Parameters _parameters;

        public SortFilterMoviesViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Sort and Filter";
            CheckBoxChangedCommand = SetupCommand<Item>(CheckBoxChanged);
            RadioButtonCheckedCommand = SetupCommand<SortType>(RadioButtonChecked);
            ClearFiltersCommand = SetupCommand(ClearFilters);
            ApplyFiltersCommand = SetupAsyncCommand(ApplyFilters);

            AllFilters = new List<FilterCategory>();
            UserSelectedFilterCategories = new List<FilterCategory>();
            _lookupFilters = new List<KeyValuePair<string, Item>>();
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            await LoadData();
        }

        public async Task LoadData()
        {
            IsBusy = true;

            MoviesClient moviesClient = new MoviesClient();

            try
            {
                var response = await moviesClient.GetMoviesFilters();

                if(response?.Data != null)
                {
                    // Each response entry becomes one FilterCategory: the key is the category name
                    // and the value holds its items. IsSelected comes from the caller's Items, so
                    // earlier choices show as checked.
                    var data = response.Data.ToList().ConvertAll(x => 
                    new FilterCategory()
                    {
                        Category = x.Key,
                        Items = x.Value.Select(v => new Item()
                        {
                            Value = v.Value,
                            DisplayName = v.DisplayName,
                            IsSelected = ItemSelected(v.Value)
                        }).ToList()
                    });

                    AllFilters = new List<FilterCategory>(data);

                    // Each item is added to _lookupFilters before CheckBoxChanged runs on it,
                    // because CheckBoxChanged can only place items it finds there. A preselected
                    // item starts out absent from the selection, so this call adds it.
                    AllFilters.ForEach(x => 
                    {
                        x.Items.ForEach(i => 
                        {
                            _lookupFilters.Add(new KeyValuePair<string, Item>(x.Category, i));
                            if(i.IsSelected)
                            {
                                CheckBoxChanged(i);
                            }
                        });
                    });
                }
            }
            catch (Exception ex)
            {
                // Client or conversion failures are logged, not rethrown, and IsBusy is still
                // reset in finally.
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Returns false when there are no parameters or the list is empty. Otherwise values match
        /// case-insensitively, so "drama" selects "Drama".
        /// </summary>
        bool ItemSelected(string itemValue)
        {
            if(_parameters?.Items == null || _parameters.Items.Count == 0)
            {
                return false;
            }

            return _parameters.Items.Exists(i => string.Equals(i.Value, itemValue, StringComparison.OrdinalIgnoreCase));
        }

        void ClearFilters()
        {
            try
            {
                if(AllFilters != null)
                {
                    AllFilters.ForEach(x => 
                    {
                        if(x.Items != null)
                        {
                            x.Items.ForEach(i => 
                            {
                                i.IsSelected = false; 
                            });
                        }
                    });
                }

                // Clearing resets the sort to Popular, not to the SelectedSortType passed in
                // through Prepare.
                UserSelectedSortType = SortType.Popular;

                if(UserSelectedFilterCategories != null)
                {
                    // Clears the list in place, so the same instance stays bound and no property
                    // change is raised.
                    UserSelectedFilterCategories.Clear();
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        async Task ApplyFilters()
        {
            try
            {
                // The handler receives the list this view model holds, not a copy. When
                // _parameters is null, no handler runs and the screen still closes.
                _parameters?.ApplyFiltersCompletionHandler.Invoke(UserSelectedFilterCategories, UserSelectedSortType);

                await Close();
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
 
        /// <summary>
        /// Toggles an item's membership in the selection by looking up its category in
        /// _lookupFilters by exact Value. Example: the first call for "Action" under "Genre"
        /// creates Genre holding [Action]. A second call removes it and leaves Genre in the list
        /// with no items. A third call adds it back. The item's IsSelected is not changed here.
        /// </summary>
        void CheckBoxChanged(Item item)
        {
            if(item == null)
            {
                return;
            }

            try
            {
                var dictionaryItem = _lookupFilters.FirstOrDefault(x => x.Value.Value == item.Value);
                // A default KeyValuePair has a null Key, so an item missing from the loaded
                // filters leaves the selection unchanged.
                if(dictionaryItem.Key != null)
                {
                    var category = UserSelectedFilterCategories.FirstOrDefault(x => x.Category == dictionaryItem.Key);
                    if(category != null)
                    {
                        var itemFound = category.Items.Remove(item);
                        if(!itemFound)
                        {
                            category.Items.Add(item);
                        }
                    }
                    else
                    {
                        category = new FilterCategory()
                        {
                            Category = dictionaryItem.Key,
                            Items = new List<Item>() { item }
                        };
                        UserSelectedFilterCategories.Add(category);
                    }
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        void RadioButtonChecked(SortType sortType)
        {
            try
            {
                UserSelectedSortType = sortType;

            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Only the sort type is copied here. Items is read later by ItemSelected during LoadData.
        /// </summary>
        public override void Prepare(Parameters parameter)
        {
            _parameters = parameter;

            if (_parameters != null)
            {
                UserSelectedSortType = _parameters.SelectedSortType;
            }
        }

        /// <summary>
        /// Input from the opening screen: the callback that receives the result, the previously
        /// chosen items, and the current sort type.
        /// </summary>
        public class Parameters 
        {
            public Action<List<FilterCategory>, SortType> ApplyFiltersCompletionHandler { get; set; }

            public List<Item> Items { get; set; }

            public SortType SelectedSortType { get; set; }
        }
    }
}
