using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views.Common;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Top of the home tab: where the user is searching from, with a way to change it, or the
    /// device location and the ZIP popup when no location is known yet.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeLocationDisplayView : TalvabexContentView<HomeLocationDisplayViewModel>
    {
        public HomeLocationDisplayView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The popup checks the ZIP and sends ZipCodeEntryMessage, which the home view model hands
        /// to this view's model.
        /// </summary>
        private async void OnEnterZipCodeClicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new ZipCodePopupPage());
        }
    }
}
