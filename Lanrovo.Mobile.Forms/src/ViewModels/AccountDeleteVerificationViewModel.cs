/*
 * Shows the account-deletion confirmation message after a deletion request. Initialize runs the
 * base setup and then LoadData, which takes the app-wide generic message table and copies the
 * verification entry into Message. If the table is absent or reading it throws, the try-again
 * state is raised, and TryAgainCommand reruns the same load. CloseModalCommand closes this screen
 * and then clears navigation back to the root.
 */
using Autofac;
using Lanrovo.Framework.Enums;
using Lanrovo.Mobile.Forms.Models;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class AccountDeleteVerificationViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        #region Properties

        private Dictionary<MobileGenericMessageKey, Message> _genericMessages;
        public Dictionary<MobileGenericMessageKey, Message> GenericMessages {
            get => _genericMessages;
            set => SetProperty(ref _genericMessages, value);
        }

        private Message _message;
        public Message Message {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        #endregion

        #region Commands

        public ICommand CloseModalCommand { get; set; }

        #endregion

        public AccountDeleteVerificationViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Delete Your Account";
            TryAgainHeaderText = DefaultTryAgainHeaderText;
            TryAgainHelpText = DefaultTryAgainMessageText;

            // Retry reuses LoadData, so a second attempt follows exactly the same path as the
            // first load from Initialize.
            TryAgainCommand = SetupCommand(LoadData, true, CommandCoordinatorScope.ViewModel);
            CloseModalCommand = SetupAsyncCommand(CloseModalHandler, false, false, CommandCoordinatorScope.ViewModel);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            LoadData();
        }

        private void LoadData()
        {
            try
            {
                IsBusy = true;
                ShowTryAgain = false;

                // A missing table shows the try-again panel, while a table that lacks the
                // verification key leaves Message unchanged and does not show it.
                if (MobileApp.Instance.GenericMessages != null)
                {
                    GenericMessages = MobileApp.Instance.GenericMessages;

                    if (GenericMessages.ContainsKey(MobileGenericMessageKey.AccountDeleteVerificationMsg))
                    {
                        GenericMessages.TryGetValue(MobileGenericMessageKey.AccountDeleteVerificationMsg, out Message titleMessage);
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
                // Runs on every path, including after a logged exception, so the busy state is
                // always cleared when the load ends.
                IsBusy = false;
            }
        }

        private async Task CloseModalHandler()
        {
            // The screen is closed first and only then is the navigation stack cleared back to the
            // root.
            await Close();
            await ClearToRoot();
        }
    }
}
