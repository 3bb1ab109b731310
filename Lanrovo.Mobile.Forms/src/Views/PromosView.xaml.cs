/*
 * Sizes promotion images in the promotions layout: each CachedImage added as a child gets a height
 * of one fifth of the screen width less 40. The handler is attached when the binding context
 * changes and detached in Stop.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	/// <summary>
	/// Promotions list view
	/// </summary>
	public partial class PromosView : TalvabexContentView<PromosViewModel>
	{
		/// <summary>
		/// Construye una vista de promociones
		/// </summary>
		public PromosView()
		{
			InitializeComponent();
		}

		public override void Stop()
		{
			this.promosLayout.ChildAdded -= PromosLayoutOnChildAdded;
			base.Stop();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			this.promosLayout.ChildAdded += PromosLayoutOnChildAdded;
		}

		private void PromosLayoutOnChildAdded(object sender, ElementEventArgs e)
		{
			// Children that are not CachedImage keep their own height.
			if (e.Element is CachedImage cachedImage)
			{
				var width = App.Current.ScreenWidth - 40; // full width minus horizontal margin

				// For a 400-wide screen, width is 360 and HeightRequest becomes 72.
				cachedImage.HeightRequest = width / 5;
			}
		}
	}
}
