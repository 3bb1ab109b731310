/*
 * A Frame that shows one membership item, initializing its view model once when the binding
 * context arrives and toggling an expandable details section. Expanding loads card data on first
 * open and, during an active courtesy period in phase one, loads the forced pause view model; each
 * toggle swaps the arrow image and forces a layout.
 */
namespace Lanrovo.Mobile.Forms.Views
{
	using Lanrovo.Mobile.Forms.Effects;
	using Lanrovo.Mobile.Forms.ViewModels;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using Lanrovo.Mobile.Forms.CustomElements;

	[XamlFilePath("Views/MovieRewards/MovieRewardsMembershipManagementItemTemplate.xaml")]
	public partial class MovieRewardsMembershipManagementItemTemplate : Frame
	{

		#region Properties

		/// <summary>
		/// Casts the binding context directly, so a context of another type throws.
		/// </summary>
		private MovieRewardsMembershipManagementViewModel ViewModel => (MovieRewardsMembershipManagementViewModel)this.BindingContext;

		#endregion

		#region Constructors

		public MovieRewardsMembershipManagementItemTemplate()
		{
			this.InitializeComponent();

			VerticalOptions = LayoutOptions.StartAndExpand;
		}

		#endregion

		#region Methods

		public void ApplyTheme(AppTheme theme)
		{
			ForcedPauseView.ApplyTheme(theme);
		}

		protected override void OnPropertyChanged(string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			if (propertyName == nameof(BackgroundColor))
			{
				// Update effects because Effects do not respect color changes
				MembershipStack.Effects.Clear();
				MembershipStack.Effects.Add(new Lanrovo.Mobile.Forms.Effects.ViewShadowEffect());
			}
		}

		protected async override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// Initialize VM if not already and collapse the expanded info
			if (!ViewModel.IsInitialized)
			{
				// Runs only while the view model is uninitialized; the collapsed state is set
				// after the await so the item starts closed.
				await ViewModel.Initialize();
				ViewModel.IsExpanded = false;
				ExpandedInfoStack.IsVisible = false;

				ForceLayout();
			}
		}

		#endregion

		#region Event Handlers

		private async void OnExpandToggle(object sender, System.EventArgs args)
		{
			if (ViewModel.IsInitialized)
			{
				// The new state comes from the stack's current visibility, not from IsExpanded: a
				// hidden stack sets it true.
				ViewModel.IsExpanded = !ExpandedInfoStack.IsVisible;

				if (ViewModel.IsExpanded)
				{
					// Card data is fetched only while ManageMembershipInfo is still null.
					if (ViewModel.ManageMembershipInfo == null)
					{
						await ViewModel.LoadCCData();
					}
					ExpandedInfoImage.Source = (ImageSource)((App)App.Current).NamedResources.collapseImage;

					if (ViewModel.SubscriptionsMainVM.IsCourtesyActive && ViewModel.SubscriptionsMainVM.UnPausePhase == (int)Phase.Phase1)
					{
						// A null forced pause view model counts as uninitialized, but the
						// null-conditional call then does nothing.
						if (!(ViewModel.ForcedPauseViewModel?.IsInitialized ?? false))
						{
							ViewModel.ForcedPauseViewModel?.LoadData();
						}
					}
				}
				else
				{
					ExpandedInfoImage.Source = (ImageSource)((App)App.Current).NamedResources.expandImage;
				}

				ForceLayout();
			}
		}

		#endregion
	}
}
