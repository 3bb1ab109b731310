/*
 * Code-behind for a message detail page that passes the URLs its web view navigates to on to the
 * page's view model.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MessageDetailPage : TalvabexContentPage<MessageDetailViewModel>
    {
        public MessageDetailPage()
        {
            InitializeComponent();
        }

        public void OnWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
            // A null event, an empty URL and about:blank never reach the view model; this handler
            // does not cancel the navigation itself.
            if(!string.IsNullOrEmpty(e?.Url) && e.Url != "about:blank")
            {
                ViewModel.Navigate(e.Url);
            }
        }
    }
}
