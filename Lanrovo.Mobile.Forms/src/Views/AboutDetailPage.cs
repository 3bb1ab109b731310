/*
 * Shows About detail content in a web view page bound to AboutDetailViewModel. When a navigation
 * fails, times out or is cancelled, it passes an error event to the view model's
 * OnWebViewErrorCommand.
 */
using System;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public class AboutDetailPage : TalvabexWebViewPage<AboutDetailViewModel>
    {
        public AboutDetailPage() : base()
        {
        }

        protected override void OnWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
            base.OnWebViewNavigating(sender, e);
        }

        protected override void OnWebViewNavigated(object sender, WebNavigatedEventArgs e)
        {
            base.OnWebViewNavigated(sender, e);

            // Only Failure, Timeout and Cancel are handled, and all three share one fixed message.
            // A successful result matches no case, so nothing happens.
            switch (e.Result)
            {
                case WebNavigationResult.Failure:
                case WebNavigationResult.Timeout:
                case WebNavigationResult.Cancel:
                    string message = "The page could not be loaded. Please try again.";
                    // The error args carry the URL that failed and the current platform's name,
                    // plus an Exception wrapping the same message.
                    var eventArg = new TalvabexWebViewErrorEventArgs(0xDEAD, message, e.Url, MobileApp.Instance.Platform.ToString(), new Exception(message));
                    this.ViewModel.OnWebViewErrorCommand.Execute(eventArg);
                    break;
            }
        }
    }
}
