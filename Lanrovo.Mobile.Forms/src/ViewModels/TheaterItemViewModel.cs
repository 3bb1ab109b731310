/*
 * A list-item view model for one theater: city and state text, the first usable large image URL,
 * and a selection command. Selecting dismisses any open modal. If the item is already the selected
 * theater, a message switches to the Theaters tab; otherwise the item becomes the selected
 * theater. Last, the command navigates to the theater home page unless the stack is at root or
 * that page is already active.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.Messaging;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TheaterItemViewModel : TheaterViewModel
    {
        public string CityStateText => Theater.City + ", " + Theater.StateAbbreviation;

        public bool ShowFullDetails { get; protected set; }

        public string TheaterImageUrl
        {
            get
            {
                string theaterImageUrl = null;
                // Returns null when there are no images or none has a non-empty
                // `LargeTheaterImageUrl`.
                if (Theater != null && Theater.TheaterImages != null && Theater.TheaterImages.Count > 0)
                {
                    theaterImageUrl =
                        Theater.TheaterImages.FirstOrDefault(x => !string.IsNullOrEmpty(x.LargeTheaterImageUrl))
                            ?.LargeTheaterImageUrl;
                }

                return theaterImageUrl;
            }
        }

        private TheaterItemNavigationMode TheaterItemNavigationMode { get; set; }

        public TheaterItemViewModel(ILifetimeScope scope, BasicTheater theater, bool showFullDetails = true, TheaterItemNavigationMode navigationMode = TheaterItemNavigationMode.New)
            : base(scope)
        {
            Theater = theater;
            ShowFullDetails = showFullDetails;
            TheaterItemNavigationMode = navigationMode;
            TheaterSelectedCommand = SetupAsyncCommand(TheaterSelectedHandler);
        }

        #region Commands

        public ICommand TheaterSelectedCommand { get; protected set; }

        private async Task TheaterSelectedHandler()
        {
            // The modal is dismissed first, so the navigation below happens on the underlying
            // stack.
            if (NavigationService.ModalNavigationExists)
            {
                await DismissModal();
            }

            // The `Id`s are compared through null propagation, so when both theaters are null this
            // branch is taken as well.
            if (Theater?.Id == MobileApp.Instance.SelectedTheater?.Id)
            {
                var message = new MainPageGoToTabMessage(MainPageTab.Theaters);
                WeakReferenceMessenger.Default.Send(message);
            }
            else
            {
                MobileApp.Instance.SelectedTheater = Theater;
            }

            // if we were not the root page and are not already on the Theater Home page, then we need to navigate to it
            if (!NavigationService.IsRoot && !(NavigationService.ActivePage is TheaterHomePage))
            {
                // Runs after the selected theater is set, so the home page sees the new selection.
                await this.Navigate<TheaterHomeViewModel>();
            }
        }

        #endregion Commands
    }
}
