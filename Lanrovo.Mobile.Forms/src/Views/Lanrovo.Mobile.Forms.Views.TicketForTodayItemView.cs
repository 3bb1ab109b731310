/*
 * Shows one of today's tickets and turns taps on it into barcode or ordering actions. The tap
 * handlers cast the binding context to ConfirmationShowtimeMiniViewModel. For a logged-in account
 * they hand the row to the AccountDashboardViewModel resolved from the row's own scope; otherwise
 * they build a barcode page parameter from locally stored confirmations. Each time the binding
 * context changes under the light theme, the two circle image transformations get a border.
 * Handler failures are logged and traced, not rethrown.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketForTodayItemView : ContentView
    {
        public TicketForTodayItemView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This runs on every binding context change, so the border is reapplied for each bound
        /// item. Under any other theme the transformations are left untouched.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (App.Current.SelectedTheme == AppTheme.Light)
            {
                ApplyBorderToCircleImage();
            }
        }

        private async void OnMovieTicketTapped(object sender, EventArgs e)
        {
            // An exception escaping an async void handler has no caller to observe it. The
            // try/catch therefore logs all failures, including those thrown by the awaited
            // navigation.
            try
            {
                var vm = (ConfirmationShowtimeMiniViewModel)BindingContext;

                if (Account.Instance.IsLoggedIn)
                {
                    // The dashboard is resolved from the row's Scope. If resolution returns null,
                    // the null-conditional call does nothing; if resolution throws, the catch
                    // below logs it.
                    var dashboardViewModel = vm.Scope.Resolve<AccountDashboardViewModel>();
                    dashboardViewModel?.ShowTodaysTicketBarcodeCommand.Execute(vm);
                }
                else
                {
                    await ShowLocalTodaysTicketBarcodePage(vm);
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                MobileApp.Instance.TraceError("TicketForTodayItemView", ex.ToString());
            }
        }

        /// <summary>
        /// Mirrors OnMovieTicketTapped, but routes to the concession barcode command or page.
        /// </summary>
        private async void OnConcessionsTicketTapped(object sender, EventArgs e)
        {
            try
            {
                var vm = (ConfirmationShowtimeMiniViewModel)BindingContext;

                if (Account.Instance.IsLoggedIn)
                {
                    var dashboardViewModel = vm.Scope.Resolve<AccountDashboardViewModel>();
                    dashboardViewModel?.ShowConcessionsBarCodeCommand.Execute(vm);
                }
                else
                {
                    await ShowLocalConcessionBarcodePage(vm);
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                MobileApp.Instance.TraceError("TicketForTodayItemView", ex.ToString());
            }
        }

        private void OnOrderConcessionsTapped(object sender, EventArgs e)
        {
            try
            {
                var vm = (ConfirmationShowtimeMiniViewModel)BindingContext;

                // Ordering needs no account check; the row's own command handles it.
                vm.OrderConcessionsCommand.Execute(null);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                MobileApp.Instance.TraceError("TicketForTodayItemView", ex.ToString());
            }
        }

        private void ApplyBorderToCircleImage()
        {
            // Only an OnPlatform<double> resource is used, converting to the current platform's
            // double for BorderSize. Any other value leaves both borders unchanged.
            if (App.Current.Resources["CircleImageBorderSize"] is OnPlatform<double> resource)
            {
                MovieImageCircleTransformation.BorderSize = resource;
                MovieImageCircleTransformation.BorderHexColor = App.Current.NamedResources.historyImageBorderColor.GetHexValue();

                ConcessionImageCircleTransformation.BorderSize = resource;
                ConcessionImageCircleTransformation.BorderHexColor = App.Current.NamedResources.historyImageBorderColor.GetHexValue();
            }
        }

        private async Task ShowLocalTodaysTicketBarcodePage(ConfirmationShowtimeMiniViewModel showtimeViewModel)
        {
            // Picks the first local confirmation that has a showtime whose StartTime equals the
            // row's. If none matches, Find yields null and the next dereference throws, which the
            // tap handler catches and logs.
            TicketConfirmation localConfirmation = Account.Instance.GetLocalTicketConfirmations(true).Find(confirmation => confirmation.Showtimes.Exists(x => x.StartTime == showtimeViewModel.StartTime));
            // Date and id for the barcode come from that confirmation's showtime matching the
            // tapped row.
            ConfirmationShowtime showtime = localConfirmation.Showtimes.FirstOrDefault(x => x.StartTime == showtimeViewModel.StartTime);

            var parameter = new TicketBarcodeScanViewModel.Parameter
            {
                ConfirmationNumber = localConfirmation.Confirmation,
                OrderNumber = localConfirmation.OrderNumber,
                SelectedTicketType = TicketBarcodeScanViewModel.TicketType.MovieTicket,
                ShowtimeDate = showtime.StartTime,
                ShowTimeId = showtime.ShowTimeId
            };

            // Nothing is shown unless the binding context is a TalvabexViewModel.
            if (BindingContext is TalvabexViewModel talvabexViewModel)
            {
                await talvabexViewModel.NavigateModal<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(parameter, true);
            }
        }

        private async Task ShowLocalConcessionBarcodePage(ConfirmationShowtimeMiniViewModel showtimeViewModel)
        {
            // Same lookup as for the movie ticket, but here the confirmation only supplies the
            // confirmation and order numbers.
            TicketConfirmation localConfirmation = Account.Instance.GetLocalTicketConfirmations(true).Find(confirmation => confirmation.Showtimes.Exists(x => x.StartTime == showtimeViewModel.StartTime));
            // Like the movie ticket, the concession barcode takes date and id from the tapped row.
            DateTime startTime = showtimeViewModel.StartTime;

            var parameter = new TicketBarcodeScanViewModel.Parameter
            {
                ConfirmationNumber = localConfirmation.Confirmation,
                OrderNumber = localConfirmation.OrderNumber,
                SelectedTicketType = TicketBarcodeScanViewModel.TicketType.ConcessionTicket,
                ShowtimeDate = startTime,
                ShowTimeId = showtimeViewModel.ShowTimeId
            };

            if (BindingContext is TalvabexViewModel talvabexViewModel)
            {
                // Unlike the movie ticket page, this navigation passes false as the second
                // argument.
                await talvabexViewModel.NavigateModal<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(parameter, false);
            }
        }
    }
}
