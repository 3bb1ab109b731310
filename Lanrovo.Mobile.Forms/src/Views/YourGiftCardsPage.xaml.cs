/*
 * Sets placeholders and a screen-width-based size on the page's buy-card image. Once a view model
 * is attached, it listens for property changes and copies the signed-out user view model into the
 * sign-in view each time that property changes.
 */
using System.ComponentModel;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class YourGiftCardsPage : TalvabexContentPage<YourGiftCardsViewModel>
	{
		public YourGiftCardsPage()
		{
			this.InitializeComponent();

			BuyGiftCardImage.LoadingPlaceholder = (ImageSource)App.Current.NamedResources.rewardStillPlaceholder;
			BuyGiftCardImage.ErrorPlaceholder = (ImageSource)App.Current.NamedResources.rewardStillPlaceholder;
			BuyGiftCardImage.ResizeKeepingAspectRatio(App.Current.ScreenWidth, 1.7777777777777777);
		}

		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();

			// The handler runs only on later change notifications, so whatever value the property
			// holds at this point is not copied here.
			ViewModel.PropertyChanged += OnViewModelPropertyChanged;
		}

		private void OnViewModelPropertyChanged(System.Object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				// Any other property name falls through the switch and is ignored.
				case nameof(ViewModel.SignedOutUserViewModel):
					SignInView.ViewModel = ViewModel.SignedOutUserViewModel;
					break;
			}
		}
	}
}
