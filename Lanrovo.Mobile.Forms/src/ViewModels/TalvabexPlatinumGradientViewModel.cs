/*
 * Exposes the account's subscription tier progress message and whether it should be shown.
 * ShowMCPEligibility re-reads the account status on every get. The header and detail texts are
 * copied once in the constructor. It also sets the base view model's try-again texts.
 */
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Teal;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TalvabexPlatinumGradientViewModel : TalvabexViewModel
    {
        #region Properties

        public Message MCPSubscriptionsTierProgressMessage
        {
            get
            {
                return Account.Instance?.CustomerAcctStatus?.SubscriptionsTierProgressMessage;
            }
        }

        /// <summary>
        /// True only when eligible and the message has both a non-blank title and a non-blank
        /// description.
        /// </summary>
        public bool ShowMCPEligibility
        {
            get
            {
                return
                    IsMCPEligible &&
                    MCPSubscriptionsTierProgressMessage != null &&
                    !string.IsNullOrWhiteSpace(MCPSubscriptionsTierProgressMessage?.Title) &&
                    !string.IsNullOrWhiteSpace(MCPSubscriptionsTierProgressMessage?.Description);
            }
        }
            

        private string detailMessageText;
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public string DetailMessageText
        {
            get
            {
                return detailMessageText;
            }
            protected set
            {
                detailMessageText = value;
                RaisePropertyChanged(nameof(DetailMessageText));
            }
        }

        private string headerMessageText;
        public string HeaderMessageText
        {
            get
            {
                return headerMessageText;
            }
            protected set
            {
                headerMessageText = value;
                RaisePropertyChanged(nameof(HeaderMessageText));
            }
        }

        #endregion


        #region Constructor

        public TalvabexPlatinumGradientViewModel(ILifetimeScope scope)
                : base(scope)
        {
            TryAgainHeaderText = "Unable to download upcoming showtimes";
            TryAgainHelpText = "Make sure you have a valid connection. Pull to refresh or tap Try Again";

            // These are snapshots taken at construction; they stay null if there is no message,
            // and later account status changes are not picked up.
            DetailMessageText = MCPSubscriptionsTierProgressMessage?.Description;
            HeaderMessageText = MCPSubscriptionsTierProgressMessage?.Title;
        }

        #endregion

    }
}
