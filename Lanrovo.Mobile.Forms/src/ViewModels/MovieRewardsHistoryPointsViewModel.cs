/*
 * Loads a signed-in customer's loyalty points summary and a paged list of point transactions, and
 * exposes flags that show or hide the pending, expiring, rules and load-more parts of the view.
 * The constructor takes the points total from the AccountDashboardViewModel resolved from the
 * scope and creates the transaction collection. Initialize, the load-more command and
 * RefreshPointsHistory all go through LoadMorePointsHistory. That method fetches the summary and
 * then the next page, using the current collection count as the offset. RefreshPointsHistory
 * empties the collection first, so paging starts again from the first item.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Autofac;
using System;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Threading.Tasks;
using System.Linq;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Utilities;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MovieRewardsHistoryPointsViewModel : TalvabexViewModel
    {
        #region Fields   
        private bool _showPointsTemplate;
        private bool _showPointsInformationPanel;
        private string _totalPoints;
        private ObservableRangeCollection<LoyaltyTransactionViewModel> _pointTransactions;
        private bool _moreTransactions;
        private bool _rulesVisible;
        private PointsSummary _pointSummary;
        private List<string> _rules;
        /// <summary>
        /// Page size for each history request; a page that comes back with exactly this many items
        /// is taken to mean that more may follow.
        /// </summary>
        private const int PagingCount = 20;
        private bool _loadMoreItemsAvailable = false;
        private bool _loyaltyShowTransactions;
        private bool _showPendingPoints;
        private bool _showExpiringPoints;

        #endregion

        #region Binding Properties

        public bool ShowPendingPoints
        {
            get { return _showPendingPoints; }
            set
            {
                _showPendingPoints = value;
                RaisePropertyChanged(nameof(ShowPendingPoints));
            }
        }

        public bool ShowExpiringPoints
        {
            get { return _showExpiringPoints; }
            set
            {
                _showExpiringPoints = value;
                RaisePropertyChanged(nameof(ShowExpiringPoints));
            }
        }

        public bool LoyaltyShowTransactions
        {
            get { return _loyaltyShowTransactions; }
            set
            {
                _loyaltyShowTransactions = value;
                RaisePropertyChanged(nameof(LoyaltyShowTransactions));
            }
        }

        public bool LoadMoreItemsAvailable
        {
            get { return _loadMoreItemsAvailable; }
            set
            {
                _loadMoreItemsAvailable = value;
                RaisePropertyChanged(nameof(LoadMoreItemsAvailable));
            }
        }

        public List<string> Rules
        {
            get { return _rules; }
            set
            {
                _rules = value;
                RaisePropertyChanged(nameof(Rules));
            }
        }
        public bool RulesVisible
        {
            get { return _rulesVisible; }
            set
            {
                _rulesVisible = value;
                RaisePropertyChanged(nameof(RulesVisible));
            }
        }
        public PointsSummary PointSummary
        {
            get { return _pointSummary; }
            set
            {
                _pointSummary = value;
                RaisePropertyChanged(nameof(PointSummary));
            }
        }
        public bool ShowPointsTemplate
        {
            get { return _showPointsTemplate; }
            set
            {
                _showPointsTemplate = value;
                RaisePropertyChanged(nameof(ShowPointsTemplate));
            }
        }

        public string TotalPoints
        {
            get { return _totalPoints; }
            set
            {
                _totalPoints = value;
                RaisePropertyChanged(nameof(TotalPoints));
            }
        }

        public ObservableRangeCollection<LoyaltyTransactionViewModel> PointTransactions
        {
            get { return _pointTransactions; }
            set
            {
                _pointTransactions = value;
                RaisePropertyChanged(nameof(PointTransactions));
            }
        }

        public bool MoreTransactions
        {
            get { return _moreTransactions; }
            set
            {
                _moreTransactions = value;
                RaisePropertyChanged(nameof(MoreTransactions));
            }
        }

        public bool ShowPointsInformationPanel
        {
            get { return _showPointsInformationPanel; }
            set
            {
                _showPointsInformationPanel = value;
                RaisePropertyChanged(nameof(ShowPointsInformationPanel));
            }
        }
        
        #endregion

        #region Constructor
        /// <summary>
        /// The visible argument only sets ShowPointsTemplate; the information panel always starts
        /// closed.
        /// </summary>
        public MovieRewardsHistoryPointsViewModel(ILifetimeScope scope, bool visible) : base(scope)
        {
            Title = "Points";

            var rewardsHistory = Scope.Resolve<AccountDashboardViewModel>();
            // The null-conditional leaves points null when the dashboard view model is null, and
            // TotalPoints then falls back to an empty string.
            var points = rewardsHistory?.PointsAvailable;

            ShowPointsTemplate = visible;
            ShowPointsInformationPanel = false;
            TotalPoints = points != null ? string.Format($"You have {points} points") : String.Empty;

            PointTransactions = new ObservableRangeCollection<LoyaltyTransactionViewModel>();

            // Make List Thread Safe so that it can be modified across different threads
            MakeThreadSafe(PointTransactions);

            // Starts true so the load-more control is available before the first page arrives;
            // each load then recomputes it.
            this.LoadMoreItemsAvailable = true;

            TogglePointsInformationPanelCommand = SetupCommand(TogglePointsInformationPanel);
            LoadMorePointsDataCommand = SetupAsyncCommand(LoadMorePointsDataHandler, true);
        }

        #endregion

        #region Override Methods

        public override async Task Initialize()
        {
            await base.Initialize();

            await LoadMorePointsHistory();
        }

        public async Task LoadMorePointsHistory()
        {
            try
            {
                IsBusy = true;
                
                // A missing account or customer gives 0, and the whole fetch is skipped; IsBusy
                // still toggles and IsInitialized keeps its previous value.
                var customerId = Account.Instance?.Customer?.Id ?? 0;
                if (customerId > 0)
                {
                    var loyaltyClient = new LoyaltyClient();
                    var pointsSummaryResponse = await loyaltyClient.GetPointSummary(customerId);
                    PointSummary = pointsSummaryResponse.Data;

                    // Each section is shown unless its count is exactly zero;
                    // LoyaltyShowTransactions is cleared only when both are hidden, e.g. pending 0
                    // and expiring 5 leaves it true.
                    ShowPendingPoints = true;
                    if (PointSummary.PendingPoints == 0)
                    {
                        ShowPendingPoints = false;
                    }

                    ShowExpiringPoints = true;
                    if (PointSummary.ExpiringPoints == 0)
                    {
                        ShowExpiringPoints = false;
                    }

                    LoyaltyShowTransactions = true;

                    if (!ShowPendingPoints && !ShowExpiringPoints)
                    {
                        LoyaltyShowTransactions = false;
                    }

                    // RulesVisible follows the rule count, so an empty rules list hides the rules
                    // section.
                    Rules = PointSummary.Rules;
                    RulesVisible = Rules.Count > 0;

                    // The current item count is the offset, so after two full pages of 20 the
                    // request asks for items 40 to 59; after a refresh the count is 0.
                    var pointsHistoryResponse = await loyaltyClient.GetPointsHistoryMinified(customerId, this.PointTransactions.Count, PagingCount, true);
                    if (pointsHistoryResponse?.Data != null)
                    {
                        if (pointsHistoryResponse.Data.LoyaltyTransactions != null && pointsHistoryResponse.Data.LoyaltyTransactions.Count > 0)
                        {
                            PointTransactions.AddRange(pointsHistoryResponse.Data?.LoyaltyTransactions.Select(x => new LoyaltyTransactionViewModel(Scope, x)));
                            // Both flags come from the page size: 20 items returned sets both
                            // true, while 7 sets both false because the list is taken to be
                            // exhausted.
                            MoreTransactions = pointsHistoryResponse.Data.LoyaltyTransactions.Count == PagingCount;
                            LoadMoreItemsAvailable = (pointsHistoryResponse.Data.LoyaltyTransactions.Count < PagingCount) ? false : true;
                        }
                        else
                        {
                            // An empty page turns off load-more but leaves MoreTransactions at its
                            // last value.
                            LoadMoreItemsAvailable = false;
                        }

                        // Marked initialized only when the history response carries data, even if
                        // that data had no transactions.
                        IsInitialized = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures show an alert and are not rethrown, so flags set before the failure
                // keep their new values.
                HandleException(ex, "Error Loading Point History", false, HandleExceptionType.ShowAlert);
            }
            finally
            {
                // Runs on success, failure or the early skip, so the busy state never stays set.
                IsBusy = false;
            }
        }

        public async Task RefreshPointsHistory()
        {
            // Clearing the collection resets the paging offset to zero; load-more stays off until
            // the next load returns a page with items.
            LoadMoreItemsAvailable = false;
            PointTransactions.Clear();

            await LoadMorePointsHistory();
        }

        #endregion
        
        #region Commands
        public ICommand TogglePointsInformationPanelCommand { get; protected set; }
        /// <summary>
        /// Flips the panel's visibility on each invocation of the command.
        /// </summary>
        private void TogglePointsInformationPanel()
        {
            ShowPointsInformationPanel = !ShowPointsInformationPanel;
        }
        
        public ICommand LoadMorePointsDataCommand { get; protected set; }

        private async Task LoadMorePointsDataHandler()
        {
            await LoadMorePointsHistory();
        }

        #endregion
    }
}
