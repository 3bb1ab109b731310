/*
 * Lists the customer's credit transactions in pages of 20 and sets up the header text about
 * available credits. The constructor reads the pass count from an AccountDashboardViewModel
 * resolved from the scope. Initialize loads the first page. Each further load asks the server to
 * skip as many items as are already held, so pages append in order. LoadMoreItemsAvailable tracks
 * whether another page may exist. RefreshCreditHistory empties the list and starts again from the
 * first page.
 */
using Autofac;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MovieRewardsHistoryCreditViewModel : TalvabexViewModel
    {
        private bool _updgradeVisible;
        private bool _showCreditsPanel;
        private bool _showCredits;
        private string _availableCredits;
        private string _availableCreditsMessage;
        private ObservableRangeCollection<SubscriptionsCreditTransactionViewModel> _creditTransactions;
        private bool _loadMoreItemsAvailable;
        /// <summary>
        /// Used both as the page size requested and as the test for whether a full page came back.
        /// </summary>
        private const int PagingCount = 20;

        public bool UpdgradeVisible
        {
            get { return _updgradeVisible; }
            set
            {
                _updgradeVisible = value;
                RaisePropertyChanged(nameof(UpdgradeVisible));
            }
        }

        public bool ShowCredits
        {
            get { return _showCredits; }
            set
            {
                _showCredits = value;
                RaisePropertyChanged(nameof(ShowCredits));
            }
        }

        public bool ShowCreditsPanel
        {
            get { return _showCreditsPanel; }
            set
            {
                _showCreditsPanel = value;
                RaisePropertyChanged(nameof(ShowCreditsPanel));
            }
        } 

        public string AvailableCredits
        {
            get { return _availableCredits; }
            set
            {
                _availableCredits = value;
                RaisePropertyChanged(nameof(AvailableCredits));
            }
        } 

        public string AvailableCreditsMessage
        {
            get { return _availableCreditsMessage; }
            set
            {
                _availableCreditsMessage = value;
                RaisePropertyChanged(nameof(AvailableCreditsMessage));
            }
        }

        public ObservableRangeCollection<SubscriptionsCreditTransactionViewModel> CreditTransactions
        {
            get => _creditTransactions;
            set
            {
                _creditTransactions = value;
                RaisePropertyChanged(nameof(CreditTransactions));
            }
        }

        public bool LoadMoreItemsAvailable
        {
            get => _loadMoreItemsAvailable;
            set
            {
                _loadMoreItemsAvailable = value;
                RaisePropertyChanged(nameof(LoadMoreItemsAvailable));
            }
        }
        public ICommand LoadMoreCreditsDataCommand { get; protected set; }
        async Task LoadMoreCreditsDataHandler()
        {
            await LoadMoreCreditHistory();
        }

        public MovieRewardsHistoryCreditViewModel(ILifetimeScope scope, bool showCreditsPanel) : base(scope)
        {
            Title = "Credits";
            // The dashboard view model is resolved from the Autofac scope, and the
            // null-conditional yields null if that resolve returns nothing.
            var availablePasses = Scope.Resolve<AccountDashboardViewModel>()?.PassesAvailable;
            UpdgradeVisible = false;
            
            // Assigned to the field directly, so no change notification is raised for it during
            // construction.
            _showCreditsPanel = showCreditsPanel;
            // Any non-null pass count counts as showing credits. For example, 3 gives "You have 3
            // credits", and null gives the no-credits message.
            ShowCredits = availablePasses != null;
            AvailableCredits = ShowCredits ? $"You have {availablePasses} credits" : "You don't have any movie credits";
            CreditTransactions = new ObservableRangeCollection<SubscriptionsCreditTransactionViewModel>();
            MakeThreadSafe(CreditTransactions);
            // Starts true so the first load-more request is allowed.
            LoadMoreItemsAvailable = true;
            LoadMoreCreditsDataCommand = SetupAsyncCommand(LoadMoreCreditsDataHandler, true);
        }


        public override async Task Initialize()
        {
            await base.Initialize();
            
            await LoadMoreCreditHistory();
        }

        public async Task LoadMoreCreditHistory()
        {
            try
            {
                IsBusy = true;

                // With no customer or an id of 0 or less, nothing is requested and IsInitialized
                // stays unset.
                if ((Account.Instance?.Customer?.Id ?? 0) > 0)
                {
                    // Skip equals the current count, so the next page continues from there. With
                    // 40 items held, the request skips 40 and takes 20.
                    var response = await new SubscriptionsClient().GetCreditsHistory(Account.Instance.Customer.Id, skip: CreditTransactions.Count, take: PagingCount);

                    if (response?.Data != null)
                    {
                        if (response.Data.CreditHistoryItems != null && response.Data.CreditHistoryItems.Count > 0)
                        {
                            CreditTransactions.AddRange(response.Data.CreditHistoryItems.Select(x => { return new SubscriptionsCreditTransactionViewModel(x); }), NotifyCollectionChangedAction.Add);
                            // A full page of 20 means more may follow, while 13 marks the end.
                            // When the last page happens to be full, one extra call returns
                            // nothing and the else branch clears the flag.
                            LoadMoreItemsAvailable = response.Data.CreditHistoryItems.Count == PagingCount;
                        }
                        else
                        {
                            LoadMoreItemsAvailable = false;
                        }

                        // Set whenever the server returned data, even an empty page.
                        IsInitialized = true;
                    }
                }
            }
            catch (Exception exc)
            {
                HandleException(exc, $"Error Loading Credit History");
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async Task RefreshCreditHistory()
        {
            LoadMoreItemsAvailable = false;
            // Emptying the list resets the skip value to 0, so the following load fetches the
            // first page again.
            CreditTransactions.Clear();
            await LoadMoreCreditHistory();
        }
    }
}
