/*
 * Reacts to each successfully loaded page in the purchase web view. It first records analytics for
 * known page types, then checks for a confirmation redirect. For a redirect, the cnum query value
 * must parse as a long. If it parses, the view model shows the confirmation; otherwise, an error
 * is sent through the view model's web-view error command.
 */
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public class BuyTicketsPurchasePage : TalvabexWebViewPage<BuyTicketsPurchaseViewModel>
    {
        public BuyTicketsPurchasePage()
        {
        }

        protected override void OnWebViewNavigated(object sender, Xamarin.Forms.WebNavigatedEventArgs e)
        {
            base.OnWebViewNavigated(sender, e);

            // Failed or cancelled loads are ignored, so neither analytics nor confirmation
            // handling runs for them.
            if (e.Result == Xamarin.Forms.WebNavigationResult.Success)
            {
                ProcessUrl(e.Url);
            }
        }

        private void ProcessUrl(string url)
        {
            // Analytics runs before the redirect check, so every loaded page is tracked whether or
            // not it is a confirmation.
            TrackAnalyticsForKnownUrl(url);

            if (!BuyTicketsUrlHelper.IsConfirmarionRedirectUrl(url))
            {
                return;
            }

            var query = BuyTicketsUrlHelper.GetUrlQueryParams(url);
            // The parsed number is discarded, and only whether cnum is numeric decides the path:
            // "12345" passes, while "abc" fails.
            var success = long.TryParse(query["cnum"], out long result);

            if (!success)
            {
                var confirmationErrorMessage = "Confirmation page did not return a valid parameter";
                var errorArgs = new TalvabexWebViewErrorEventArgs(57005L, confirmationErrorMessage, url, MobileApp.Instance.Platform.ToString(), new System.Exception(confirmationErrorMessage));
                ViewModel.OnWebViewErrorCommand.Execute(errorArgs);
                return;
            }

            ViewModel.ShowConfirmation.Execute(url);
        }

        private void TrackAnalyticsForKnownUrl(string url)
        {
            // The branches are exclusive, so at most one action is tracked per URL, and the first
            // match wins.
            if (BuyTicketsUrlHelper.IsTicketSelectorMapUrl(url))
            {
                ViewModel.TrackAnalytics(AnalyticsActions.TicketSelector);
            }
            else if (BuyTicketsUrlHelper.IsConcessionsUrl(url))
            {
                ViewModel.TrackAnalytics(AnalyticsActions.Concession);
            }
            else if (BuyTicketsUrlHelper.IsShoppingCartUrl(url))
            {
                ViewModel.TrackAnalytics(AnalyticsActions.ShoppingCart);
            }
        }
    }
}
