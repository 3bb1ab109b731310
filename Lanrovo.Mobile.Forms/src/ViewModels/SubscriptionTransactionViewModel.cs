using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// One membership payment row in the purchase history and the recurring payments list. The
    /// base class takes the price, date and confirmation number from the confirmation; tapping the
    /// row opens the membership confirmation, loaded from the service by its number.
    /// </summary>
    public class SubscriptionTransactionViewModel : TransactionViewModel
    {
        private readonly SubscriptionConfirmationMini _confirmation;

        public SubscriptionTransactionViewModel(ILifetimeScope scope, SubscriptionConfirmationMini confirmation)
            : base(scope, confirmation)
        {
            _confirmation = confirmation;

            // A payment has no poster; the Movie Club history icon of the current theme stands in.
            ImageUrl = App.Current?.NamedResources?.historyMovieClub ?? "emptyurl";
            // For example "Movie Club Monthly Membership"; plan types without a label of their own
            // show the service's MembershipType text.
            Description = confirmation.MembershipLabel(MobileApp.Instance.Settings.SubscriptionsProgramName);
            // Subscription rows are the only ones that show the amount paid.
            ShowAmount = true;

            ViewTransactionCommand = SetupAsyncCommand(ViewTransaction);
        }

        public override string ImageUrl { get; }

        public override string Description { get; }

        private async Task ViewTransaction()
        {
            await Navigate<SubscriptionConfirmationViewModel, SubscriptionConfirmationViewModel.Parameters>(
                new SubscriptionConfirmationViewModel.Parameters
                {
                    ConfirmationId = _confirmation.Confirmation,
                    LoadDataFromService = true,
                }, true);
        }
    }
}
