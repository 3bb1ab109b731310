/*
 * After each successful web view navigation, sends a refund confirmation URL to the view model's
 * confirmation command, triggers the cancel command on a refund-cancelled URL, and ignores any
 * other URL.
 */
using Xamarin.Forms;

using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.CustomElements;

namespace Lanrovo.Mobile.Forms.Views
{
    public class RefundTicketsView : TalvabexWebViewPage<RefundTicketsViewModel>
    {
        public RefundTicketsView()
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
            // The confirmation check runs first, so a URL matching both checks is handled as a
            // confirmation.
            if (BuyTicketsUrlHelper.IsRefundConfirmationUrl(url))
            {
                ViewModel.ShowConfirmationCommand.Execute(url);
            }
            else if (BuyTicketsUrlHelper.IsRefundCancelledUrl(url))
            {
                ViewModel.CancelConfirmationCommand.Execute((string)null);
            }
        }
    }
}
