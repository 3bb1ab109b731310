/*
 * Reacts to the embedded web view's navigation for the seat-change flow. Before a load, certain
 * URLs run view model commands for browsing movies, ticket history or cancelling the swap. After a
 * successful load, the page reached is matched against known pages to record one analytics action.
 * Each override calls the base handler first.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Services;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public class ChangeSeatsPage : TalvabexWebViewPage<ChangeSeatsViewModel>
    {

        public ChangeSeatsPage()
        {
            
        }


        protected override void OnWebViewNavigated(object sender, WebNavigatedEventArgs e)
        {
            base.OnWebViewNavigated(sender, e);

            // Failed or cancelled loads are skipped, so no analytics is recorded for them.
            if (e.Result == WebNavigationResult.Success)
            {
                ProcessUrl(e.Url);
            }
        }

        protected override void OnWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
            base.OnWebViewNavigating(sender, e);

            // These checks are separate ifs, so a URL matching several runs each matching command
            // in turn; the navigation itself is not cancelled.
            if (BuyTicketsUrlHelper.IsSeatSwapMoviesyUrl(e.Url))
            {
                ViewModel.BrowseMoviesCommand.Execute(null);
            }

            if (BuyTicketsUrlHelper.IsSeatSwapTicketHistoryUrl(e.Url))
            {
                ViewModel.TicketHistoryCommand.Execute(null);
            }

            if (BuyTicketsUrlHelper.IsCancelSeatSwapUrl(e.Url))
            {
                ViewModel.CancelSeatSwapCommand.Execute(null);
            }

        }

        private void ProcessUrl(string url)
        {
            TrackAnalyticsForKnownUrl(url);

            BuyTicketsUrlHelper.IsConfirmarionRedirectUrl(url);
        }

        private void TrackAnalyticsForKnownUrl(string url)
        {
            // Checks return on the first match, so at most one action is tracked per load, and the
            // earliest matching check wins.
            if (BuyTicketsUrlHelper.IsTicketSelectorMapUrl(url))
            {
                ViewModel.TrackAnalytics(AnalyticsActions.TicketSelector);
                return;
            }
            
            if (BuyTicketsUrlHelper.IsConcessionsUrl(url))
            {
                ViewModel.TrackAnalytics(AnalyticsActions.Concession);
                return;
            }
            
            if (BuyTicketsUrlHelper.IsShoppingCartUrl(url))
            {
                ViewModel.TrackAnalytics(AnalyticsActions.ShoppingCart);
            }
        }
    }
}
