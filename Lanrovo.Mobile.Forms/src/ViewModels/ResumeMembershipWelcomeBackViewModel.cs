/*
 * Shows a welcome-back page after a membership resumes. Prepare stores the benefits passed in.
 * Initialize then copies their current subscription benefits into a bindable list. The single
 * command closes the page and switches to the Home tab. Prepare has to run before Initialize,
 * which reads the stored benefits.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ResumeMembershipWelcomeBackViewModel : TalvabexViewModel<ResumeMembershipWelcomeBackViewModel.Parameters>
    {
        /// <summary>
        /// Only Initialize reads this field, to copy the benefits into the list.
        /// </summary>
        Benefits _benefits;
        public ResumeMembershipWelcomeBackViewModel(ILifetimeScope scope) : base(scope)
        {
            ChooseYourMovieCommand = SetupAsyncCommand(ChooseYourMovie);
        }

        public override void Prepare(Parameters parameter)
        {
            // Benefits must be non-null, because Initialize reads its CurrentSubscriptionBenefits.
            _benefits = parameter.Benefits;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The collection holds a copy of the benefits, so later changes to the source list do
            // not appear.
            BenefitsItems = new ObservableCollection<string>(_benefits.CurrentSubscriptionBenefits);
            MakeThreadSafe(BenefitsItems);
            // The property's private setter raises no change notice of its own, so bindings learn
            // of the new list only through this call.
            RaisePropertyChanged(nameof(BenefitsItems));
        }

        /// <summary>
        /// Both titles read CustomerProgramDisplayName from the base type and are rebuilt each time
        /// they are read.
        /// </summary>
        public string WelcomeTitle => "Welcome back to " + this.CustomerProgramDisplayName + "!";

        public string EmailConfirmationText => "An email confirmation has been sent to the email associated with this account.";

        public string BenefitsTitle => "As a " + this.CustomerProgramDisplayName + " member, you get these benefits:";

        public ObservableCollection<string> BenefitsItems { get; private set; }

        public ICommand ChooseYourMovieCommand { get; }

        private async Task ChooseYourMovie()
        {
            // This page closes first, and then the Home tab is chosen.
            await Close();
            SetActiveTab(MainPageTab.Home);
        }

        public class Parameters
        {
            public Parameters(Benefits benefits)
            {
                Benefits = benefits;
            }
            public Benefits Benefits { get; }
        }
    }
}
