/*
 * Fetches the current customer's upsell panel through CustomerClient and exposes its text,
 * showtime and theater for binding. OrderConcessionsCommand records the upsell and opens the
 * concessions purchase modal. It uses ids from the loaded panel. LoadData must therefore have
 * stored a panel before the command runs.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class UpsellSIATViewModel : TalvabexViewModel
    {
        private UpsellSiatPanel _upsellSiatPanel;
        private bool _showUpsellSiatPanel;

        /// <summary>
        /// These three text properties use null-conditionals, so they yield null until a panel is
        /// loaded.
        /// </summary>
        public string PromptTitle => _upsellSiatPanel?.Header;
        public string PromptDetails => _upsellSiatPanel?.OfferText;
        public string PromptButtonTitle => _upsellSiatPanel?.UpsellPanelCTAText;
        /// <summary>
        /// Read from Account.Instance on every access, so it follows the current customer.
        /// </summary>
        public int CustomerId => Account.Instance.Customer.Id;
        /// <summary>
        /// These properties dereference the panel directly and need a panel stored by LoadData
        /// before they are read.
        /// </summary>
        public int PennyTransactionId => _upsellSiatPanel.PennyTransactionId;
        public ConfirmationShowtime Showtime => _upsellSiatPanel.ConfirmationShowtime;
        public BasicTheater Theater => _upsellSiatPanel.BasicTheater;
        public string ShowtimeTitle => _upsellSiatPanel.ConfirmationShowtime.Title;
        public string Genre => _upsellSiatPanel.ConfirmationShowtime.Genre;

        public UpsellSiatPanel UpsellSiatPanel
        {
            get => _upsellSiatPanel;
            // The setter is private, so only LoadData replaces the panel.
            private set => SetProperty(ref _upsellSiatPanel, value);
        }

        public bool ShowUpsellSiatPanel
        {
            get => _showUpsellSiatPanel;
            private set => SetProperty(ref _showUpsellSiatPanel, value);
        }

        public ICommand OrderConcessionsCommand { get; private set; }
        public ICommand LoadSiatPanelCommand { get; private set; }

        public UpsellSIATViewModel(ILifetimeScope scope) : base(scope)
        {
            OrderConcessionsCommand = SetupAsyncCommand(OrderConcessionsHandler);
        }

        /// <summary>
        /// IsBusy wraps the whole fetch and is cleared in finally, even on failure. A null result
        /// or null Data hides the panel but keeps any earlier panel value. An exception is logged
        /// and swallowed, and it leaves ShowUpsellSiatPanel as it was.
        /// </summary>
        public async Task LoadData()
        {
            IsBusy = true;
            // A new client is created on each call.
            var client = new CustomerClient();

            try
            {
                var result = await client.AddUpsellSiatPanelAsync(CustomerId);

                if (result?.Data != null)
                {
                    UpsellSiatPanel = result.Data;
                    ShowUpsellSiatPanel = true;
                }
                else
                {
                    ShowUpsellSiatPanel = false;
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task OrderConcessionsHandler()
        {
            // Tracking runs before navigation, using the title and genre of the panel's showtime.
            TrackSIATUpsell(ShowtimeTitle, Genre, "AD");

            var parameters = new BuyConcessionsPurchaseViewModel.Parameters
            {
                TheaterId = Theater.Id,
                ShowtimeId = Showtime.ShowTimeId,
                PennyTransactionId = PennyTransactionId
            };

            // The command's task completes only after this navigation call completes.
            await NavigateModal<BuyConcessionsPurchaseViewModel, BuyConcessionsPurchaseViewModel.Parameters>(parameters, true);
        }
    }
}
