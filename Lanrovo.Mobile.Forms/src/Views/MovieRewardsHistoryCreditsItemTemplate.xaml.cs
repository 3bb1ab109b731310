/*
 * A list cell template that, whenever its view's binding context changes, crops the transaction
 * image to a circle and picks that image from the bound credit transaction. Movie ticket purchases
 * use the item's own image URL, and other known item types use named app resources. Anything
 * unmatched falls back to the no-reward image, which also serves as the loading and error
 * placeholder.
 */
using System;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieRewardsHistoryCreditsItemTemplate : ViewCell
    {
        public MovieRewardsHistoryCreditsItemTemplate()
        {
            InitializeComponent();
            // Handling the binding-context change, rather than setting the image once, lets the
            // image follow each new item bound to the cell.
            this.View.BindingContextChanged += View_BindingContextChanged; ;
        }

        protected void View_BindingContextChanged(object sender, EventArgs e)
        {
            var transformation = new CircleTransformation();
            // Outside the dark theme the circle gets a 2-unit border in the history border colour;
            // in the dark theme it has no border.
            if (App.Current.SelectedTheme != AppTheme.Dark)
            {
                transformation.BorderSize = 2d;
                transformation.BorderHexColor = App.Current.NamedResources.historyImageBorderColor.GetHexValue();
            }
           
            imgTransaction.Transformations.Add(transformation);

            // A context of any other type, or null, still gets the transformation but leaves the
            // image source unchanged.
            var credit = this.View.BindingContext as SubscriptionsCreditTransactionViewModel;
            if (credit != null)
            {
                var unknownTransaction = App.Current.NamedResources.noRewardImage;

                imgTransaction.ErrorPlaceholder = unknownTransaction;
                imgTransaction.LoadingPlaceholder = unknownTransaction;

                switch (credit.CreditTransaction.CreditItemType)
                {
                    case Framework.Enums.Subscriptions.CreditItemType.COMBO:
                        // A combo shows the concessions image only when it is a concession
                        // purchase.
                        if(credit.IsConcessionPurchase)
                            imgTransaction.Source = App.Current.NamedResources.historyConcessions;
                        else
                            imgTransaction.Source = unknownTransaction;
                        break;
                    case Framework.Enums.Subscriptions.CreditItemType.MOVIETICKETPURCHASE:
                        if (!String.IsNullOrEmpty(credit.ImageUrl))
                            imgTransaction.Source = credit.ImageUrl;
                        else
                            imgTransaction.Source = unknownTransaction;
                        break;
                    // These three item types share the movie club image.
                    case Framework.Enums.Subscriptions.CreditItemType.ToNetworkCreditCo:
                    case Framework.Enums.Subscriptions.CreditItemType.ToMemberCd:
                    case Framework.Enums.Subscriptions.CreditItemType.LbmSecurePrics:
                        imgTransaction.Source = App.Current.NamedResources.historyMovieClub;
                        break;
                    case Framework.Enums.Subscriptions.CreditItemType.PRODUCTION:
                        imgTransaction.Source = App.Current.NamedResources.historyMovieRewards;
                        break;
                    default:
                        imgTransaction.Source = unknownTransaction;
                        break;
                }
            }
        }
    }
}
