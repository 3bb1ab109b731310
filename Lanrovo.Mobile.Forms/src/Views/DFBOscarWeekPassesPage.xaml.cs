/*
 * Reacts to each successful web view navigation: when the URL is the confirmation redirect, it
 * checks that the cnum query parameter parses as a long, then asks the view model to show the
 * confirmation. If parsing fails, it reports an error through the view model's error command
 * instead.
 */
using System;

using Xamarin.Forms;

using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.CustomElements;

namespace Lanrovo.Mobile.Forms.Views
{
    public class DFBOscarWeekPassesPage : TalvabexWebViewPage<DFBOscarWeekPassesWebViewModel>
    {
        public DFBOscarWeekPassesPage()
        {

        }

        protected override void OnWebViewNavigated(object sender, WebNavigatedEventArgs e)
        {
            base.OnWebViewNavigated(sender, e);

            if (e.Result == WebNavigationResult.Success)
            {
                ProcessUrl(e.Url);
            }
        }

        private void ProcessUrl(string url)
        {
            if (!BuyTicketsUrlHelper.IsConfirmarionRedirectUrl(url)) { return; }

            var queryParams = BuyTicketsUrlHelper.GetUrlQueryParams(url);
           
            // The parsed number is never used afterwards; parsing only validates the parameter,
            // and ShowConfirmation receives the whole URL.
            var success = long.TryParse(queryParams["cnum"], out long lanrovoNumber);
            if (!success)
            {
                string CustomError = "Confirmation page did not return a valid parameter";
                var customErrorArgs = new TalvabexWebViewErrorEventArgs(57005L, CustomError, url, MobileApp.Instance.Platform.ToString(), new Exception(CustomError));
                ViewModel.OnWebViewErrorCommand.Execute(customErrorArgs);
                // Returning here keeps the confirmation from being shown after the error is
                // reported.
                return;
            }

            ViewModel.ShowConfirmation.Execute(url);
        }
    }
}
