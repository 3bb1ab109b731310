/*
 * Shows a signed-in customer's loyalty history as two paged lists: point accumulations and reward
 * redemptions. Both lists are fetched through LoyaltyClient in pages of up to PAGING_COUNT items.
 * Initialize records the screen view and calls LoadData, which starts the first page of both lists
 * at once and waits for both. Each LoadMore method uses the current list length as the offset for
 * the next page, then sets its More flag by comparing that length with the total the server
 * reports. Tapping a redemption opens its reward through OpenRedemption, and Prepare can replace
 * the default title.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyHistoryViewModel : TalvabexViewModel<LoyaltyHistoryViewModel.Parameters>, ICloseOnSignOut
    {
        /// <summary>
        /// Label passed to ShowCustomerReward so the reward screen is told that this history list
        /// opened it.
        /// </summary>
        private const string INVOKED_FROM = "Reward History";

        /// <summary>
        /// Page size for both history requests; with 120 items on the server, three loads fetch 50,
        /// 50 and 20.
        /// </summary>
        private const int PAGING_COUNT = 50;

        /// <summary>
        /// Customer that both LoadMore methods send to the API; -1 when nobody is logged in.
        /// </summary>
        public int CustomerId
        {
            get
            {
                if (Account.Instance.IsLoggedIn)
                    return Account.Instance.Customer.Id;

                return -1;
            }
        }

        public enum Tab
        {
            Experiences,
            Connections
        }

        private Tab _selectedTab;

        public Tab SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                _selectedTab = value;
                RaisePropertyChanged(nameof(SelectedTab));
            }
        }

        private ObservableCollection<LoyaltyAccumulationViewModel> _accumulations;

        public ObservableCollection<LoyaltyAccumulationViewModel> Accumulations
        {
            get { return _accumulations; }
            set
            {
                _accumulations = value;
                RaisePropertyChanged(nameof(Accumulations));
            }
        }

        /// <summary>
        /// True while the server reports more accumulations than this list holds, so the view can
        /// offer a further load.
        /// </summary>
        private bool _moreAccumulations;

        public bool MoreAccumulations
        {
            get { return _moreAccumulations; }
            set
            {
                _moreAccumulations = value;
                RaisePropertyChanged(nameof(MoreAccumulations));
            }
        }

        /// <summary>
        /// Set for the whole of each LoadMoreAccumulations call; the finally block clears it even
        /// when the request fails.
        /// </summary>
        private bool _isLoadingMoreAccumulations;

        public bool IsLoadingMoreAccumulations
        {
            get { return _isLoadingMoreAccumulations; }
            set
            {
                _isLoadingMoreAccumulations = value;
                RaisePropertyChanged(nameof(IsLoadingMoreAccumulations));
            }
        }

        private ObservableCollection<LoyaltyRedemptionViewModel> _redemptions;

        public ObservableCollection<LoyaltyRedemptionViewModel> Redemptions
        {
            get { return _redemptions; }
            set
            {
                _redemptions = value;
                RaisePropertyChanged(nameof(Redemptions));
            }
        }

        private bool _moreRedemptions;

        public bool MoreRedemptions
        {
            get { return _moreRedemptions; }
            set
            {
                _moreRedemptions = value;
                RaisePropertyChanged(nameof(MoreRedemptions));
            }
        }

        private bool _isLoadingMoreRedemptions;

        public bool IsLoadingMoreRedemptions
        {
            get { return _isLoadingMoreRedemptions; }
            set
            {
                _isLoadingMoreRedemptions = value;
                RaisePropertyChanged(nameof(IsLoadingMoreRedemptions));
            }
        }

        #region Constructor

        public LoyaltyHistoryViewModel(ILifetimeScope scope) : base(scope)
        {
            SelectedTab = Tab.Connections;
            Accumulations = new ObservableCollection<LoyaltyAccumulationViewModel>();
            // Both collections are passed to MakeThreadSafe before any load adds to them, since
            // LoadData fills them from two loads running at the same time.
            MakeThreadSafe(Accumulations);
            Redemptions = new ObservableCollection<LoyaltyRedemptionViewModel>();
            MakeThreadSafe(Redemptions);
            // The command's parameter is the tapped row's LoyaltyRedemptionViewModel.
            OpenRedemption = SetupAsyncCommand<LoyaltyRedemptionViewModel>(OpenRedemptiondHandler);

            // Default title, kept unless Prepare receives a non-blank custom title.
            Title = "Connections History";

            AutoTrackTealiumPageView = true;
        }

        #endregion

        public override async Task Initialize()
        {
            await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.LoyaltyHistory);

            // Reads Account.Instance.Customer directly, so a customer must be signed in when
            // Initialize runs.
            await LoadData(Account.Instance.Customer.Id);
        }

        public async Task LoadData(int customerId)
        {
            // IsBusy and the progress indicator cover both loads and are cleared in finally,
            // whatever the outcome.
            IsBusy = true;
            ShowProgress();

            try
            {
                // Both requests are started before either is awaited, so they run concurrently;
                // WhenAll resumes only after both tasks finish.
                Task redemptionActivity = LoadMoreRedemptions();
                Task accumulationActivity = LoadMoreAccumulations();

                await Task.WhenAll(redemptionActivity, accumulationActivity);
                
                // Reached only when awaiting both loads throws nothing.
                IsInitialized = true;
            }
            catch (Exception e)
            {
                HandleException(e, "Loading History");
            }
            finally
            {
                DismissProgress();


                IsBusy = false;
            }
        }

        public async Task LoadMoreRedemptions()
        {
            IsLoadingMoreRedemptions = true;
            try
            {
                // The number of rows already held is the offset: with 50 redemptions held, this
                // requests items 50 to 99.
                var response = await new LoyaltyClient().RedemptionHistory(CustomerId, Redemptions.Count, PAGING_COUNT);

                // New rows are appended after the earlier pages, each wrapping one API record and
                // sharing this view model's scope.
                Redemptions.AddRange(response.Data.RedemptionHistory.Select(p => new LoyaltyRedemptionViewModel(Scope) {Redemption = p}));
                // Compares the rows held with the server's total: 100 held of 120 leaves this
                // true, and 120 of 120 sets it false.
                MoreRedemptions = Redemptions.Count < response.Data.RedemptionsCount;
            }
            catch (Exception e)
            {
                HandleException(e, "Loading More Rewards");
            }
            finally
            {
                IsLoadingMoreRedemptions = false;
            }
        }

        public async Task LoadMoreAccumulations()
        {
            // Uses the same paging as LoadMoreRedemptions, with the current accumulation count as
            // the offset and PAGING_COUNT as the page size.
            IsLoadingMoreAccumulations = true;
            try
            {
                var response = await new LoyaltyClient().AccumulationHistory(CustomerId, Accumulations.Count, PAGING_COUNT);

                Accumulations.AddRange(response.Data.AccumulationHistory.Select(p => new LoyaltyAccumulationViewModel(Scope) {Accumulation = p}));
                // Stays true until the rows held reach the server's AccumulationsCount.
                MoreAccumulations = Accumulations.Count < response.Data.AccumulationsCount;
            }
            catch (Exception e)
            {
                HandleException(e, "Loading More Points");
            }
            finally
            {
                IsLoadingMoreAccumulations = false;
            }
        }

        #region Commands

        public ICommand OpenRedemption { get; protected set; }

        /// <summary>
        /// Opens the tapped redemption's reward and tags it with INVOKED_FROM as its source.
        /// </summary>
        private async Task OpenRedemptiondHandler(LoyaltyRedemptionViewModel vm)
        {
            await ShowCustomerReward(vm.Redemption, INVOKED_FROM);
        }

        #endregion
        
        public override void Prepare(Parameters parameter)
        {
            // A null parameter, or one whose title is blank or whitespace, leaves the default
            // title in place.
            if(parameter != null && !string.IsNullOrWhiteSpace(parameter.CustomTitle))
            {
                Title = parameter.CustomTitle;
            }
        }
        
        public class Parameters
        {
            public string CustomTitle { get; set; }

            public Parameters(string customTitle)
            {
                CustomTitle = customTitle;
            }
        }
    }
}
