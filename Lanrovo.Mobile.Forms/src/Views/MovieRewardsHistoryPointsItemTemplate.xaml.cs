/*
 * A list cell that shows one loyalty transaction. Whenever its view's binding context changes, it
 * gives the transaction image a circular crop, picks the image source from the item's URL or its
 * accumulation type, and tints the row for pending items. The constructor records the grid's
 * starting background so rows that are not pending are set back to it rather than keeping an
 * earlier item's tint.
 */
using System;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.ViewModels;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieRewardsHistoryPointsItemTemplate : ViewCell
    {
		public MovieRewardsHistoryPointsItemTemplate ()
		{
     InitializeComponent ();
	    // Read after InitializeComponent so it holds the colour set in XAML.
	    defaultItemBackgroundColor = gridHistoryPointItem.BackgroundColor;
	    
	    View.BindingContextChanged += View_BindingContextChanged;
		}

     private readonly Color defaultItemBackgroundColor;

     private void View_BindingContextChanged(object sender, EventArgs e)
     {
	     var circleTransformation = new CircleTransformation();

	     // Only themes other than Dark get a 2-unit border in the history border colour; Dark
	     // keeps the transformation's default border.
	     if (App.Current.SelectedTheme != AppTheme.Dark)
	     {
		     circleTransformation.BorderSize = 2;
		     circleTransformation.BorderHexColor = App.Current.NamedResources.historyImageBorderColor.GetHexValue();
	     }

	     imgTransaction.Transformations.Add(circleTransformation);

	     var bindingContext = View.BindingContext as LoyaltyTransactionViewModel;

	     // A null context or one of another type leaves the image source and background unchanged.
	     if (!(bindingContext is null))
	     {
		     string noRewardImageSource = App.Current.NamedResources.noRewardImage;

		     // The same no-reward image shows while loading and on error.
		     imgTransaction.ErrorPlaceholder = noRewardImageSource;
		     imgTransaction.LoadingPlaceholder = noRewardImageSource;

		     // An item URL takes priority. Only accumulation transactions with accumulation data
		     // reach the type switch; all others get the no-reward image.
		     if (!string.IsNullOrEmpty(bindingContext.ImageUrl))
		     {
			     imgTransaction.Source = bindingContext.ImageUrl;
		     }
		     else if (bindingContext.Transaction.IsAccumulation &&
		              bindingContext.Transaction.LoyaltyAccumulation != null)
		     {
			     switch (bindingContext.Transaction.LoyaltyAccumulation.Type)
			     {
				     case AccumulationType.ConcessionReward:
				     case AccumulationType.ConcessionBonus:
					     imgTransaction.Source = App.Current.NamedResources.historyConcessions;
					     break;

				     case AccumulationType.MovieClubOzional:
				     case AccumulationType.MovieClubLanrovo:
					     imgTransaction.Source = App.Current.NamedResources.historyMovieClub;
					     break;

				     case AccumulationType.MovieReward:
					     imgTransaction.Source = App.Current.NamedResources.historyMovieRewards;
					     break;
				     // Accumulation types not listed above also fall back to the no-reward image.
				     default:
					     imgTransaction.Source = noRewardImageSource;
					     break;
			     }
		     }
		     else
		     {
			     imgTransaction.Source = noRewardImageSource;
		     }

		     if (bindingContext.IsPending)
		     {
			     gridHistoryPointItem.BackgroundColor = App.Current.NamedResources.pendingItemBackgroundColor;
		     }
		     else
		     {
			     gridHistoryPointItem.BackgroundColor = defaultItemBackgroundColor;
		     }
	     }
     }
    }
}
