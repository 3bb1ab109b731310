/*
 * Drives the Movie Club upgrade screen, from showing the benefits to submitting the upgrade.
 * Prepare stores the subscriptions main view model from the navigation parameters. Initialize then
 * reads that view model's BenefitsList, so Prepare must run first. The generated
 * MovieClubUpgradeCommand calls the subscriptions API with the Upgrade action. On success it
 * refreshes the account state, opens the change-membership confirmation screen with the serialized
 * response, broadcasts a membership-changed message and closes.
 */
using Autofac;

using Lanrovo.Framework.Enums.Customer;
using Lanrovo.Framework.Enums.Subscriptions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using Newtonsoft.Json;

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class MovieClubUpgradeViewModel : TalvabexViewModel<MovieClubUpgradeViewModel.MovieClubUpgradeViewModelParameters>
    {
        [ObservableProperty]
        private string _headerText;

        [ObservableProperty]
        private string _detailsText;

        /// <summary>
        /// Generates a notifying ProgramBenefits property; Initialize replaces the whole collection
        /// rather than clearing it.
        /// </summary>
        [ObservableProperty] private ObservableCollection<string> _programBenefits;
        
        private SubscriptionsMainViewModel _vm;

        private Program _program;

        public class Model
        {
            public Color Color { get; set; }
            public string Text { get; set; }
        }

        public class MovieClubUpgradeViewModelParameters
        {
            public SubscriptionsMainViewModel VM { get; set; }

            public Program Program { get; set; }

            public MovieClubUpgradeViewModelParameters(SubscriptionsMainViewModel vm, Program program)
            {
                VM = vm;
                Program = program;
            }
        }

        public MovieClubUpgradeViewModel(ILifetimeScope scope) : base(scope)
        {

        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // IsInitialized stays false while the benefit list is rebuilt and is set back to true
            // once it is filled.
            IsInitialized = false;

            HeaderText = "Upgrade to Movie Club";
            ProgramBenefits = new ObservableCollection<string>();
            MakeThreadSafe(ProgramBenefits);

            // Flattens the CurrentSubscriptionBenefits of every Movie Club entry in order; with no
            // match the list stays empty, and a null _vm throws here.
            foreach (var benefit in _vm.BenefitsList
                .Where(b => b.Program == Program.MovieClub))
            {
                foreach (var item in benefit.CurrentSubscriptionBenefits)
                    ProgramBenefits.Add(item);
            }

            IsInitialized = true;
        }

        /// <summary>
        /// A null parameter leaves both fields unchanged, so Initialize would then fail on a null
        /// _vm.
        /// </summary>
        public override void Prepare(MovieClubUpgradeViewModelParameters parameter)
        {
            if (parameter != null)
            {
                _vm = parameter.VM;
                _program = parameter.Program;
            }
        }

        /// <summary>
        /// Generates MovieClubUpgradeCommand for this method.
        /// </summary>
        [RelayCommand]
        private async Task MovieClubUpgrade()
        {
            IsBusy = true;
            try
            {
                ShowProgress("Upgrading ...");
                BaseResponse<ChangeMembershipConfirmation> response = await new SubscriptionsClient().ChangeMembership(Account.Instance.Customer.Id, Framework.Enums.Subscriptions.Action.Upgrade);
                // Progress is dismissed before the alert or navigation; the finally block
                // dismisses it again so the exception path is covered too.
                DismissProgress();
                // response and Data are read without null checks, so a missing payload throws and
                // is handled by the catch block.
                if (response.Data.Success)
                {
                    // Subscription status is refreshed before navigating, and the account summary
                    // is refreshed only after the Navigate call returns.
                    await Account.Instance.RefreshSubscriptionStatus();
                    await Navigate<SubscriptionsChangeMembershipConfirmationViewModel, SubscriptionsChangeMembershipConfirmationViewModel.Parameters>(new SubscriptionsChangeMembershipConfirmationViewModel.Parameters()
                    {
                        ConfirmationJson = JsonConvert.SerializeObject(response.Data),
                        Action = Framework.Enums.Subscriptions.Action.Upgrade
                    });
                    await Account.Instance.RefreshAccountSummary(false);

                    // The true flag is sent to every subscriber of
                    // SubscriptionMembershipChangedMessage before this screen closes.
                    WeakReferenceMessenger.Default.Send(new SubscriptionMembershipChangedMessage(true));
                    await Close();
                }
                else
                    ShowAlert("Unable to upgrade.", "There was a problem while upgrading your membership.", "OK");
            }
            catch (Exception ex)
            {
                HandleException(ex, "Error Upgrading to Movie Club " + this.CustomerProgramDisplayName);
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }
    }
}
