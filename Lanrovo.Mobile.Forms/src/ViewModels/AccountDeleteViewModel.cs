/*
 * Drives the first delete-account screen: it loads the header message, reports subscription
 * membership and starts the deletion request. Initialize runs the base setup and then LoadData,
 * which copies the header entry from the app-wide generic message table into Message and raises
 * the try-again state when the table is missing or reading it throws. SendVerificationCommand asks
 * the customer client to begin deletion for the signed-in customer. On success it logs out and
 * then opens the verification screen, and ManageMembershipCommand navigates to membership
 * management.
 */
using Autofac;
using Lanrovo.Framework.Enums;
using Lanrovo.Mobile.Forms.Models;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class AccountDeleteViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        #region Properties

        private Message _message;
        public Message Message {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        private Dictionary<MobileGenericMessageKey, Message> _genericMessages;
        public Dictionary<MobileGenericMessageKey, Message> GenericMessages {
            get => _genericMessages;
            set => SetProperty(ref _genericMessages, value);
        }

        /// <summary>
        /// This is false when there is no account instance, no status or no membership value, so
        /// only a stored true yields true.
        /// </summary>
        public bool IsMovieClubMember {
            get {
                return Account.Instance?.CustomerAcctStatus?.HasSubscriptionMembership ?? false;
            }
        }

        #endregion

        #region Commands

        public ICommand SendVerificationCommand { get; set; }

        public ICommand ManageMembershipCommand { get; }

        #endregion

        public AccountDeleteViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Delete Your Account";
            TryAgainHeaderText = DefaultTryAgainHeaderText;
            TryAgainHelpText = DefaultTryAgainMessageText;

            SendVerificationCommand = SetupAsyncCommand(SendVerification, true, false, CommandCoordinatorScope.ViewModel);
            // Retry reruns LoadData, which is the same path Initialize uses.
            TryAgainCommand = SetupCommand(LoadData, true, CommandCoordinatorScope.ViewModel);
            ManageMembershipCommand = SetupAsyncCommand(ManageMembershipHandler, false, false, CommandCoordinatorScope.ViewModel);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            LoadData();
        }

        /// <summary>
        /// Only a response whose Data is exactly true counts as success. A null result, or Data
        /// that is false or null, leaves the user on this screen with no message, and any exception
        /// is only logged.
        /// </summary>
        private async Task SendVerification()
        {
            try
            {
                var result = await new CustomerClient().InitiateAccountDeletion(Account.Instance.Customer.Id);
                if (result?.Data is true)
                {
                    // The customer Id was already read for the request above, and the logout
                    // happens before navigation, so the verification screen opens for a signed-out
                    // user.
                    SignOutHandler();

                    // Inside an existing modal flow the verification screen is pushed onto it;
                    // otherwise a new modal is opened for it.
                    if (InModalNavigation)
                        await Navigate<AccountDeleteVerificationViewModel>(true);
                    else
                        await NavigateModal<AccountDeleteVerificationViewModel>(true);
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        private void SignOutHandler()
        {
            Account.Instance.Logout(true);
        }

        private void LoadData()
        {
            try
            {
                IsBusy = true;
                ShowTryAgain = false;

                // A missing header key leaves Message as it was without showing try-again; only an
                // absent table or a thrown exception shows that panel.
                if (MobileApp.Instance.GenericMessages != null)
                {
                    GenericMessages = MobileApp.Instance.GenericMessages;

                    if (GenericMessages.ContainsKey(MobileGenericMessageKey.AccountDeleteHeader))
                    {
                        GenericMessages.TryGetValue(MobileGenericMessageKey.AccountDeleteHeader, out Message titleMessage);
                        Message = titleMessage;
                    }
                }
                else
                {
                    ShowTryAgain = true;
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                ShowTryAgain = true;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task ManageMembershipHandler()
        {
            await Navigate<MovieRewardsMembershipManagementViewModel>(true);
        }

    }
}
