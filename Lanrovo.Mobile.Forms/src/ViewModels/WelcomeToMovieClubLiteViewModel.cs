/*
 * Shows a welcome screen for MovieClubLite, built entirely from the SubscriptionsMainViewModel
 * passed in through Prepare. Initialize fills the header, the start-date message and the list of
 * MovieClubLite benefits, and the OK command only closes the view. Prepare must run with a
 * non-null parameter before Initialize, because Initialize reads the stored view model without
 * checking it.
 */
using Lanrovo.Framework.Enums.Customer;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class WelcomeToMovieClubLiteViewModel : SubscriptionsBaseViewModel, ITalvabexViewModel<WelcomeToMovieClubLiteViewModel.WelcomeToMovieClubLiteViewModelParameters>
    {
        public class WelcomeToMovieClubLiteViewModelParameters
        {
            public SubscriptionsMainViewModel VM { get; set; }

            public WelcomeToMovieClubLiteViewModelParameters(SubscriptionsMainViewModel vm)
            {
                VM = vm;
            }
        }
        private SubscriptionsMainViewModel _subscriptionsMainViewModel;

        public WelcomeToMovieClubLiteViewModel(Autofac.ILifetimeScope scope) : base(scope)
        {
            OkayCommand = SetupCommand(new Action(OkayCommandHandler), false, CommandCoordinatorScope.ViewModel);
            
            Title = "Welcome";
        }

        public ICommand OkayCommand { get; protected set;  }

        private string _headerText;
        public string HeaderText { get { return _headerText; } set { _headerText = value; RaisePropertyChanged("HeaderText"); } }

        
        private string _detailsText;
        public string DetailsText { get { return _detailsText; } set { _detailsText = value; RaisePropertyChanged("DetailsText"); } }


        private ObservableCollection<string> _programBenefits;
        public ObservableCollection<string> ProgramBenefits
        {
            get { return _programBenefits; }
            set { _programBenefits = value; RaisePropertyChanged("ProgramBenefits"); }
        }

        
        public override async Task Initialize()
        {
            await base.Initialize();

            // IsInitialized is cleared while the texts and list are rebuilt, and set again only
            // after the last benefit is added.
            IsInitialized = false;

            HeaderText = "Welcome to " + _subscriptionsMainViewModel.CustomerProgramDisplayName;
            // NextBillingDate is shown with the full month name, a two-digit day and a four-digit
            // year.
            DetailsText = "Your " + _subscriptionsMainViewModel.CustomerProgramDisplayName + " membership will start on " + _subscriptionsMainViewModel.NextBillingDate.ToString("MMMM dd, yyyy");

            // A new collection is assigned on each Initialize, so benefits never pile up across
            // repeated initializations.
            ProgramBenefits = new ObservableCollection<string>();
            MakeThreadSafe(ProgramBenefits);

            // Benefit entries for other programs are ignored. All CurrentSubscriptionBenefits of
            // every matching entry are flattened into one list in order.
            var v2b = _subscriptionsMainViewModel.BenefitsList.Where(b => b.Program == Program.MovieClubLite);
            
            foreach (var programBenefits in v2b)
            {
                foreach (var benefit in programBenefits.CurrentSubscriptionBenefits)
                {
                    ProgramBenefits.Add(benefit);
                }
            }

            IsInitialized = true;
        }

        private void OkayCommandHandler()
        {
            CloseView();
        }

        private void CloseView()
        {
            Close();
        }

        public void Prepare(WelcomeToMovieClubLiteViewModelParameters parameter)
        {
            // A null parameter leaves the previously stored view model in place.
            if (parameter != null)
            {
                _subscriptionsMainViewModel = parameter.VM;
            }
        }
    }
}
