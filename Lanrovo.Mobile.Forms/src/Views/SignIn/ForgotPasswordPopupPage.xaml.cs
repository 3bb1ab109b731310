/*
 * Shows a forgot-password popup whose close button dismisses every open popup, then broadcasts a
 * ClosePageMessage on the default weak-reference messenger.
 */
using System;
using Lanrovo.Mobile.Forms.Messages;
using CommunityToolkit.Mvvm.Messaging;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace Lanrovo.Mobile.Forms.Views.SignIn
{
	public partial class ForgotPasswordPopupPage : PopupPage
	{
		public ForgotPasswordPopupPage()
		{
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
		}

		private async void OnCloseButtonTapped(Object sender, EventArgs e)
		{
			// The pop is awaited first, so message recipients run only after all popups are gone.
			await ClosePopup();
			WeakReferenceMessenger.Default.Send(new ClosePageMessage());
		}

		private async System.Threading.Tasks.Task ClosePopup()
		{
			await PopupNavigation.Instance.PopAllAsync(animate: true);
		}

	}
}
