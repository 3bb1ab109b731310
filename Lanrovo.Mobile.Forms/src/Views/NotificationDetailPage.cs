/*
 * Page showing notification details; after loading its XAML, it scales the attachment
 * placeholder's height to the screen width.
 */
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NotificationDetailPage : TalvabexContentPage<LanrovoNotificationsDetailViewModel>
	{
		public NotificationDetailPage ()
		{
		    InitializeComponent ();
            var screenWidth = App.Current.ScreenWidth;
		    // Height is width divided by 1.78; a width of 356 gives 200.
		    AttachmentPlaceHolder.HeightRequest = screenWidth/1.78;
		}
	}
}
