/*
 * Shows one gift card in the account dashboard. Whenever the binding context changes, the item
 * image is cropped to a circle, with a themed border except in the dark theme. A tap hands the
 * bound gift card to the dashboard view model resolved from the app container, which shows it in a
 * carousel.
 */
using System;
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AccountDashboardGiftCardItemView : TalvabexContentView
	{
		public static readonly BindableProperty IsMCPTierProperty = BindableProperty.Create(
			nameof(IsMCPTier),
			typeof(bool),
			typeof(AccountDashboardGiftCardItemView),
			false,
			BindingMode.OneWay);

		public bool IsMCPTier
		{
			get => (bool)GetValue(IsMCPTierProperty);
			set => SetValue(IsMCPTierProperty, value);
		}

		public AccountDashboardGiftCardItemView()
		{
			InitializeComponent();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			var circleTransformation = new CircleTransformation();
			// Outside the dark theme the circle gets a 2-unit border in the history image border
			// colour; in the dark theme it has no border.
			if (App.Current.SelectedTheme != AppTheme.Dark)
			{
				circleTransformation.BorderSize = 2;
				circleTransformation.BorderHexColor = ColorExtensions.GetHexValue(App.Current.NamedResources.historyImageBorderColor);
			}
			itemImage.Transformations.Add(circleTransformation);
		}

		private void GiftCardTapped(object sender, EventArgs e)
		{
			// The tap handler requires the BindingContext to be a GiftCard; any other type makes
			// this cast throw.
			var selectedGiftCard = (GiftCard)BindingContext;
			var viewModel = App.Current.Container.Resolve<AccountDashboardViewModel>();
			// If the view model or its command is null, the tap does nothing.
			viewModel?.ShowGiftCardsInCarouselViewCommand?.Execute(selectedGiftCard);
		}
	}
}
