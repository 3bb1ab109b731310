using System.ComponentModel;
using System.IO;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
	/// <summary>
	/// Joins the parts of the page that stand: the showtime card, its print-type and
	/// concession rows and the loyalty message rows, fill the repeaters of the XAML
	/// layout; the QR image follows the view model's code bytes.
	/// </summary>
	public partial class TicketConfirmationPage : TalvabexContentPage<BuyTicketsConfirmationViewModel>
	{
		private TalvabexContentPage<BuyTicketsConfirmationViewModel> ticketConfirmationPage;
		private BuyTicketsConfirmationViewModel _watched;

		private sealed partial class ShowtimeCardLoader
		{
			internal object[] parentValues;
			internal TicketConfirmationPage root;
		}

		private sealed class PrintTypeLoader
		{
			internal object[] parentValues;
			internal TicketConfirmationPage root;

			internal object LoadDataTemplate() => CreatePrintTypeView();
		}

		private sealed class ConcessionItemLoader
		{
			internal object[] parentValues;
			internal TicketConfirmationPage root;

			internal object LoadDataTemplate() => CreateConcessionItemView();
		}

		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();
			BindableLayout.SetItemTemplate(MovieRepeater, new DataTemplate(CreateShowtimeCard));
			BindableLayout.SetItemTemplate(LoyaltyMessagesRepeater, CreateLoyaltyMessageTemplate());

			if (_watched != null)
				_watched.PropertyChanged -= OnViewModelPropertyChanged;
			_watched = ViewModel;
			_watched.PropertyChanged += OnViewModelPropertyChanged;
			SetQrCodeImage();
		}

		private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(BuyTicketsConfirmationViewModel.QrCodeImageBytes))
				SetQrCodeImage();
		}

		private void SetQrCodeImage()
		{
			var bytes = ViewModel?.QrCodeImageBytes;
			if (bytes != null)
				CustomerQrCodeImageView.Source = ImageSource.FromStream(() => new MemoryStream(bytes));
		}

		/// <summary>
		/// A showtime's card, with the food order below it while the show can still get one.
		/// </summary>
		private object CreateShowtimeCard()
		{
			var card = (View)new ShowtimeCardLoader { parentValues = new object[] { MovieRepeater }, root = this }.LoadDataTemplate();
			var orderButton = new Button { Text = "Order Food & Drink" };
			orderButton.SetBinding(IsVisibleProperty, nameof(ConfirmationShowtimeViewModel.ShowOrderFoodDrink));
			orderButton.SetBinding(Button.CommandProperty, nameof(ConfirmationShowtimeViewModel.OrderConcessionsCommand));
			return new StackLayout { Children = { card, orderButton } };
		}
	}
}
