/*
 * Shows a message in a popup and closes it from a close button or when a web view navigates to a
 * link. A link tap sets the view model's LinkTapped flag, pops the popup, then awaits Navigate and
 * MessageCTA_Clicked with the URL. Whenever the page disappears, the view model's MessageClosed is
 * awaited.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views.Messages
{
    public partial class MessagePopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public MessagePopupPage()
        {
            InitializeComponent();
        }

        async void OnCloseButtonTapped(object sender, EventArgs e)
        {
            await ClosePopup();
        }

        public async void OnWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
            // Null or empty URLs and about:blank are ignored, so only other URLs start the
            // close-and-navigate path.
            if (!string.IsNullOrEmpty(e?.Url) && e.Url != "about:blank")
            {
                var bindingContext = BindingContext;
                if (bindingContext is MessageDetailViewModel vm)
                {
                    // Set before the popup is popped.
                    vm.LinkTapped = true;
                    await ClosePopup();
                    await vm.Navigate(e.Url);
                    await vm.MessageCTA_Clicked(e.Url);
                }
            }
        }

        protected override async void OnDisappearing()
        {
            base.OnDisappearing();
            if (BindingContext is MessageDetailViewModel vm)
            {
                await vm.MessageClosed();
            }
        }

        async Task ClosePopup()
        {
            // Pops the top popup with animation.
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
