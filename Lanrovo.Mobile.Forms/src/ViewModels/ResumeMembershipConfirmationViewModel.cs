/*
 * Backs the confirmation screen for resuming a paused membership. Prepare takes the subscriptions
 * main view model, and both Initialize and the text properties read from it, so Prepare must come
 * first. Initialize copies the Movie Club benefits into ProgramBenefits. DetailsText and
 * ChargeText are built from that view model's MovieClubPrice. Resume hands the work to the static
 * ResumeMembershipHelper and closes the screen; only after a successful resume does it call
 * ResumeWelcomeBack on the main view model.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Framework.Enums.Customer;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ResumeMembershipConfirmationViewModel : TalvabexViewModel<ResumeMembershipConfirmationViewModel.Parameters>
    {
        SubscriptionsMainViewModel _subscriptionsMain;

        public ResumeMembershipConfirmationViewModel(ILifetimeScope scope) : base(scope)
        {
            ResumeCommand = SetupAsyncCommand(Resume);
            CancelCommand = SetupAsyncCommand(Cancel);
            Title = "Resume Membership";
        }

        public ICommand ResumeCommand { get; }
        private async Task Resume()
        {
            // The screen is closed whether or not the resume succeeded; only the welcome-back step
            // depends on the result.
            var success = await SubscriptionsMainViewModel.ResumeMembershipHelper(this);
            await Close();
            if (success)
            {
                await _subscriptionsMain.ResumeWelcomeBack(); ;
            }
        }

        public ICommand CancelCommand { get; }
        private async Task Cancel()
        {
            await Close();
        }

        /// <summary>
        /// There is no null check, so a null parameter throws a NullReferenceException here.
        /// </summary>
        public override void Prepare(Parameters parameter)
        {
            _subscriptionsMain = parameter.SubscriptionsMain;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            var benefitsItems = new ObservableCollection<string>();
            MakeThreadSafe(benefitsItems);
            // First throws InvalidOperationException when BenefitsList has no Movie Club entry,
            // and only that first entry's benefits are used.
            foreach (var benefit in _subscriptionsMain.BenefitsList.First(b => b.Program == Program.MovieClub).CurrentSubscriptionBenefits)
            {
                benefitsItems.Add(benefit);
            }
            // ProgramBenefits has a plain private setter, so the change is raised by hand after
            // assignment.
            ProgramBenefits = benefitsItems;
            RaisePropertyChanged(nameof(ProgramBenefits));
        }

        public string HeaderText => "Resume Membership";

        public string DetailsText
        {
            get
            {
                // AddMonths keeps the day of the month and clamps it to the last day of a shorter
                // month.
                var chargeDate = DateTime.Today.AddMonths(1);
                // The :C format renders the price in the current culture's currency.
                return "Resume your membership to receive your Movie Club benefits." +
                    $" You'll be charged {_subscriptionsMain.MovieClubPrice:C} + tax today" +
                    " and your next billing date will be " + chargeDate.FormatDate() + ".";
            }
        }

        public ObservableCollection<string> ProgramBenefits { get; private set; }

        public string ChargeText => $"You'll be charged {_subscriptionsMain.MovieClubPrice:C} + tax today.";

        public class Parameters
        {

            public Parameters(SubscriptionsMainViewModel subscriptionsMainViewModel)
            {
                SubscriptionsMain = subscriptionsMainViewModel;
            }
            public SubscriptionsMainViewModel SubscriptionsMain { get; }
        }
    }
}
