using Xamarin.Forms;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Mobile.Forms.ViewModels;


namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Web page whose sign-in and club sign-up links open app screens instead of loading in the web
    /// view.
    /// </summary>
    public class MovieRewardsInfoPage : TalvabexWebViewPage<MovieRewardsInfoViewModel>, ITalvabexScrollableView
    {
        public MovieRewardsInfoPage()
        {
		}

		#region VIEW ACTIONS
		/// <summary>
		/// Method runs before navigation occurs
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnWebViewNavigating(object sender, WebNavigatingEventArgs e)
		{
			// The base handler runs first. Sign-in is checked before club sign-up, so a URL
			// matching both opens only the register page.
			base.OnWebViewNavigating(sender, e);

			// Check if URL is Sign in to watch
            if ( ViewModel.IsSignInUrl(e.Url) )
            {
				/// Cancel Page Navigation and don't change Page routing.  This will show the sign in now button.
				WebViewControl.CancelWebViewNavigation(e);

				// Show Register Page
				ViewModel.ShowRegisterCommand.Execute(null);
			}
            // Check for Movie Club Signup URL
            else if ( ViewModel.IsMovieClubSignupUrl(e.Url) )
            {
                /// Cancel Page Navigation and don't change Page routing.
                WebViewControl.CancelWebViewNavigation(e);

                // Show Movie Club Signup Page
                ViewModel.ShowMovieClubSignupCommand.Execute(null);
            }
        }
        #endregion

        #region ITalvabexScrollableView Implementation

        /// <summary>
        /// Scrolls page to top.
        /// </summary>
        public void ScrollToTop()
        {
            // Scrolling is handed to the web view inside WebViewControl.
            WebViewControl.WebView.ScrollToTop();
        }

        #endregion
    }
}
