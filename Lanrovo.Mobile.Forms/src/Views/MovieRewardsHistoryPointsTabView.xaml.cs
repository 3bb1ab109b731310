/*
 * Hosts a transaction history list, a load-more button and an activity indicator, and restyles all
 * three from the app's named resources whenever a theme is applied.
 */
using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Tealium.Barcelona.Common.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DateTime = System.DateTime;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MovieRewardsHistoryPointsTabView : TalvabexContentView<MovieRewardsHistoryPointsViewModel>
	{
		public MovieRewardsHistoryPointsTabView()
		{
			InitializeComponent();
		}

		public override void ApplyTheme(AppTheme theme)
		{
			// Base styling runs first, so the three assignments below come after it and override
			// anything it sets on these same controls.
			base.ApplyTheme(theme);
			
			this.listViewTransactionHistory.BackgroundColor = App.Current.NamedResources.backgroundColor;

			this.buttonLoadMore.Style = App.Current.NamedResources.primaryButtonStyle;

			this.activityIndicator.Color = App.Current.NamedResources.indicatorColor;
		}
	}
}
