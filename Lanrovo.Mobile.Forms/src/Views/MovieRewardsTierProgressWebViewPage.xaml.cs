/*
 * A web view page bound to the tier progress view model that, after each successful navigation,
 * hands the loaded URL to ProcessUrl.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public class MovieRewardsTierProgressWebViewPage : TalvabexWebViewPage<MovieRewardsTierProgressWebViewModel>
    {
        public MovieRewardsTierProgressWebViewPage()
        {
        }

        /// <inheritdoc/>
        protected override void OnWebViewNavigated(object sender, WebNavigatedEventArgs e)
        {
            base.OnWebViewNavigated(sender, e);

            // Cancelled, timed-out or failed navigations skip URL processing, so only pages that
            // actually loaded reach ProcessUrl.
            if (e.Result == WebNavigationResult.Success)
            {
                ProcessUrl(e.Url);
            }
        }

        private void ProcessUrl(string url)
        {
        }
    }
}
