/*
 * Watches a web view's navigation during a purchase flow and sends certain URLs to view-model
 * commands. When navigation to a browse-movies URL starts, the browse command runs. After a
 * successful load, the URL is first matched for analytics. A confirmation redirect is then checked
 * for a numeric cnum query value, which leads to either the error command or the confirmation
 * command.
 */
using System;
using Xamarin.Forms;

using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public class BuyConcessionsPurchasePage : TalvabexWebViewPage<BuyConcessionsPurchaseViewModel>
    {
        protected override void OnWebViewNavigated(object sender, WebNavigatedEventArgs e)
        {
            base.OnWebViewNavigated(sender, e);

            // Only successful loads are processed, so failed navigations trigger neither analytics
            // nor confirmation handling.
            if (e.Result == WebNavigationResult.Success)
            {
                ProcessUrl(e.Url);
            }
        }

        protected override void OnWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
            base.OnWebViewNavigating(sender, e);

            // This runs as the web view starts heading to a browse-movies URL, and the later
            // Navigated pass only records analytics for it.
            if (BuyTicketsUrlHelper.IsBrowseMoviesUrl(e.Url))
            {
                ViewModel.BrowseMoviesCommand.Execute(null);
            }
        }

        private void ProcessUrl(string url)
        {
            // Analytics run first, so each known URL is tracked even when the checks below return
            // early.
            TrackAnalyticsForKnownUrl(url);

            if (BuyTicketsUrlHelper.IsBrowseMoviesUrl(url))
            {
                return;
            }

            if (!BuyTicketsUrlHelper.IsConfirmarionRedirectUrl(url))
            {
                // This url doesn't relate to us, let the WebView handle it
                return;
            }

            var queryParams = BuyTicketsUrlHelper.GetUrlQueryParams(url);

            // The parsed number is not used further and only proves that the value is numeric:
            // "12345" passes, while "abc" or an empty value goes to the error path.
            var hasCnum = long.TryParse(queryParams["cnum"], out long cnum);

            if (!hasCnum)
            {
                var message = "Confirmation page did not return a valid parameter";
                var args = new TalvabexWebViewErrorEventArgs
                    (
                        57005,
                        message,
                        url,
                        MobileApp.Instance.Platform.ToString(),
                        new Exception(message)
                    );

                ViewModel.OnWebViewErrorCommand.Execute(args);
                return;
            }

            // The full URL, not the parsed number, goes to the confirmation command.
            ViewModel.ShowConfirmation.Execute(url);
        }

        private void TrackAnalyticsForKnownUrl(string url)
        {
            // The checks stop at the first match, so a URL matching several patterns is tracked
            // once, under the earliest check.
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
                return;
            }

            if (BuyTicketsUrlHelper.IsBrowseMoviesUrl(url))
            {
                ViewModel.TrackAnalytics(AnalyticsActions.SIATBrowseMoviesTapped);
                return;
            }
        }
    }
}
