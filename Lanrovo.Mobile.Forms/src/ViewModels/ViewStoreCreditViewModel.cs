/*
 * Shows the customer's refundable store credit balance and links to its FAQ and to browsing
 * movies. Initialize fetches the balance from CustomerClient and falls back to 0 when the response
 * or its data is missing. If the call throws, HandleException runs and the balance keeps its
 * default of 0. HasBalance is derived from TotalBalance.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Views;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ViewStoreCreditViewModel : TalvabexViewModel
    {
        decimal _totalBalance;

        public ViewStoreCreditViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Lanrovo Cash";
            ViewFaqCommand = SetupAsyncCommand(ViewFaq);
            BrowseMoviesCommand = SetupAsyncCommand(BrowseMovies);
        }

        public string StoreCreditHeaderText => "Lanrovo Cash balance will automatically be applied on your next ticket purchase. Learn more in our ";
        public decimal TotalBalance
        {
            get => _totalBalance;
            set
            {
                SetProperty(ref _totalBalance, value);
                // HasBalance is computed from TotalBalance, so its change must be raised here for
                // the view to update.
                RaisePropertyChanged(nameof(HasBalance));
            }
        }

        /// <summary>
        /// Any nonzero amount counts, including a negative one.
        /// </summary>
        public bool HasBalance => TotalBalance != decimal.Zero;
        public string FaqLinkText => "Lanrovo Cash FAQ";
        public ICommand ViewFaqCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();

            this.ShowProgress();
            try
            {
                var customerClient = new CustomerClient();
                var response = await customerClient.GetRefundableStoreCredits(Account.Instance.Customer.Id);
                // A missing response or Data gives 0, so HasBalance becomes false.
                TotalBalance = response?.Data?.TotalBalance ?? 0;
            }
            catch(Exception ex)
            {
                this.HandleException(ex);
            }
            finally
            {
                this.DismissProgress();
            }
        }

        private async Task ViewFaq()
        {
            // Opens the FAQ list filtered to the LanrovoCash category.
            await Navigate<FAQListViewModel, FAQListViewModel.Parameters>(new FAQListViewModel.Parameters()
            {
                Category = FAQListViewModel.FaqCategory.LanrovoCash
            });
        }

        public ICommand BrowseMoviesCommand { get; }

        private async Task BrowseMovies()
        {
            // The Movies tab is selected before the navigation stack is cleared back to its root.
            SetActiveTab(MainPageTab.Movies);
            await ClearToRoot();
        }
    }
}
