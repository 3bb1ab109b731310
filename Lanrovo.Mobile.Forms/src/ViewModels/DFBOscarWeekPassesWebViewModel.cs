/*
 * Shows the passes page in a web view and moves on to the purchase confirmation screen when given
 * a confirmation URL. Prepare stores the address that DFBOscarWeekUrlHelper builds from the
 * SpecialEventId, and WebViewUrl exposes it. The ShowConfirmation command runs the handler, which
 * parses the URL, navigates on and then closes this view.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Festival passes web view model
    /// </summary>
    public class DFBOscarWeekPassesWebViewModel : TalvabexWebViewModel<DFBOscarWeekPassesViewModel.Parameters>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DFBOscarWeekPassesWebViewModel" /> class.
        /// </summary>
        /// <param name="scope">IoC scope</param>
        public DFBOscarWeekPassesWebViewModel(ILifetimeScope scope) : base(scope)
        {
            ShowConfirmation = base.SetupAsyncCommand<string>(ShowConfirmationHandler);
        }

        public string DigitalFestivalBadgesSeriesUrl { get; private set; }

        /// <summary>
        /// Gets web view url.
        /// </summary>
        public override string WebViewUrl
        {
            get
            {
                return DigitalFestivalBadgesSeriesUrl;
            }
            set
            {
                DigitalFestivalBadgesSeriesUrl = value;
                // Also notifies for WebViewHttpHeaders, so bindings on the headers are read again
                // whenever the address changes.
                RaisePropertyChanged(nameof(WebViewUrl));
                RaisePropertyChanged(nameof(WebViewHttpHeaders));
            }
        }

        /// <summary>
        /// Purchase confirmation command
        /// </summary>
        public ICommand ShowConfirmation { get; }

        /// <summary>
        /// Show purchase confirmation.
        /// </summary>
        /// <param name="confirmationRedirectUrl">URL, containing confirmation id.</param>
        /// <returns>View controller command.</returns>
        public async Task ShowConfirmationHandler(string confirmationRedirectUrl)
        {
            // The URL must carry email and cnum query values. cnum goes through long.Parse, so
            // cnum=12345 gives ConfirmationId 12345 and a non-numeric value throws
            // FormatException.
            var queryParams = GetUrlQueryParams(confirmationRedirectUrl);

            var parameters = new BuyTicketsConfirmationViewModel.Parameters()
            {
                EmailId = queryParams["email"],
                ConfirmationId = long.Parse(queryParams["cnum"]),
                PurchaseCompletion = true
            };

            await Navigate<BuyTicketsConfirmationViewModel, BuyTicketsConfirmationViewModel.Parameters>(parameters, true);
            // Runs only after navigation has been awaited, so this view stays open if navigation
            // throws.
            await Close();
        }

        public override void Prepare(DFBOscarWeekPassesViewModel.Parameters parameters)
        {
            if (parameters != null)
            {
                // Writes the backing property directly, so no change notification is raised here;
                // a null parameters object leaves the address unset.
                DigitalFestivalBadgesSeriesUrl = DFBOscarWeekUrlHelper.GetDFBOscarsMovieUrl(parameters);
            }
        }
    }
}
