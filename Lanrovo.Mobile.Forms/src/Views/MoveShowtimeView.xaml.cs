/*
 * A list cell that shows one showtime, colours itself by the showtime's status and starts ticket
 * purchase when tapped. The view model is cached whenever the binding context changes and
 * OnAppearing styles from that cache, while the tap handler reads the inner view's binding context
 * at click time.
 */
using System;
using Lanrovo.Framework.Enums;
using Showtime = Lanrovo.Framework.Enums.Showtime;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MovieShowtimeView : ViewCell
	{
		private MovieShowtimeViewModel _vm;

		public MovieShowtimeView()
		{
			InitializeComponent();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// Reads the inner view's context; anything other than a MovieShowtimeViewModel leaves
			// _vm null, so OnAppearing applies no colours.
			_vm = this.View.BindingContext as MovieShowtimeViewModel;
		}

		void ShowTimeClicked_Clicked(object sender, EventArgs e)
		{
			MovieShowtimeViewModel vm = this.View.BindingContext as MovieShowtimeViewModel;
			if (vm != null)
			{
				// Only Active showtimes open ticket purchase; Presale and every other status
				// ignore the tap.
				if (vm.Showtime.Status != Showtime.StatusType.Active)
				{
					return;
				}
				vm.ShowBuyTicketsCommand.Execute(null);
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			if (_vm != null)
			{
				if (_vm.Showtime.Status == Showtime.StatusType.Active)
				{
					this.ShowtimeFrame.SetDynamicResource(Frame.BackgroundColorProperty, "showtimeBackgroundColor");
					this.ShowtimeFrame.SetDynamicResource(Frame.BorderColorProperty, "borderColor");
					TimeLabel.TextColor = App.Current.NamedResources.saleableColor;
				}
				else if (_vm.Showtime.Status == Showtime.StatusType.Presale)
				{
					this.ShowtimeFrame.SetDynamicResource(Frame.BackgroundColorProperty, "backgroundColor");
					this.ShowtimeFrame.SetDynamicResource(Frame.BorderColorProperty, "presaleBorderColor");
					TimeLabel.TextColor = App.Current.NamedResources.presaleableColor;
				}
				else
				{
					this.ShowtimeFrame.SetDynamicResource(Frame.BackgroundColorProperty, "soldOutBackgroundColor");
					this.ShowtimeFrame.SetDynamicResource(Frame.BorderColorProperty, "inactiveBorderColor");
					TimeLabel.TextColor = App.Current.NamedResources.nonsaleableColor;
				}
			}
		}
	}
}
