namespace Lanrovo.Mobile.Forms.Views.Common
{
    using System;
    using CommunityToolkit.Mvvm.Messaging;
    using global::Rg.Plugins.Popup.Pages;
    using Lanrovo.Mobile.Forms.Messages;
    using global::Rg.Plugins.Popup.Services;
    using Xamarin.Forms.Xaml;

    /// <summary>
    ///     UI for popup that prompts user to enter ZIP Code
    /// </summary>
    public partial class ZipCodePopupPage : PopupPage
    {
        /// <summary>
        ///     Constructs an instance of this page
        /// </summary>
        public ZipCodePopupPage()
        {
            InitializeComponent();
            ZipCodeEntryField.Entry.AutomationId = "ZipCodeEntryField";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Focusing the entry as the popup appears lets the user type the ZIP Code straight
            // away.
            ZipCodeEntryField.Focus();
        }

        /// <summary>
        ///     Handles user tapping Search button
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private async void OnButtonTapped(object sender, EventArgs e)
        {
            // The entry's MaxLength of 5 caps it from above, so only a value of exactly five
            // characters gets past this check.
            if (string.IsNullOrEmpty(ZipCodeEntryField.Text) || ZipCodeEntryField.Text.Length < 5)
            {
                await App.Current.MainPage.DisplayAlert("ZIP Code", "A valid ZIP Code is required to search.", "OK");
                ZipCodeEntryField.Focus();
                return;
            }

            ZipCodeEntryMessage message = new ZipCodeEntryMessage(ZipCodeEntryField.Text);
            // Stored before Send so recipients that read LastSearchedZipCode while handling the
            // message see the new value.
            MobileApp.Instance.LastSearchedZipCode = ZipCodeEntryField.Text;
            WeakReferenceMessenger.Default.Send(message);

            // The popup closes only after a valid entry has been broadcast. Invalid input leaves
            // it open.
            await PopupNavigation.Instance.RemovePageAsync(this, true);
        }


    }

}
