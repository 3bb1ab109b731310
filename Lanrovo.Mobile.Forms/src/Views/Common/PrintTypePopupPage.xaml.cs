using System;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views.Common
{
    /// <summary>
    /// Details of one screening format. PrintTypeViewModel opens it with itself as BindingContext.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrintTypePopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public PrintTypePopupPage()
        {
            InitializeComponent();
        }

        private async void OnCloseButtonClicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
