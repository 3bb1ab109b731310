/*
 * Shows a message in a popup page, then pops the top popup off the popup stack once a set delay
 * has passed after the page appears.
 */
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopToastPopupPage : PopupPage
    {
        private int _timeout;

        public TopToastPopupPage(string toastMsg, int timeout)
        {
            InitializeComponent();

            ToastMessage.Text = toastMsg;
            _timeout = timeout;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // Task.Delay counts milliseconds, so 2000 waits about two seconds.
            await Task.Delay(_timeout);

            // Skips PopAsync when the popup stack is already empty.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                await PopupNavigation.Instance.PopAsync();
            }
        }
    }
}
