/*
 * Projects values from the page's view model into flat properties that the concessions
 * confirmation table cells bind to. Most reads go through ConcessionsConfirmationViewModel and its
 * Confirmation object; a few come from the page view model itself or from ConfirmationViewModel.
 * Every getter uses null-conditional access or property patterns, so a missing link in the chain
 * yields null or false instead of throwing. Setters write back into Confirmation or
 * LoyaltyConfirmation only when that object exists, so bound values assigned before it is present
 * are discarded.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class ConcessionsConfirmationSummaryPage : TalvabexContentPage<BuyConcessionsConfirmationViewModel>
    {
        #region Table cells binding: Texts

        /// <summary>
        /// The property pattern checks both the nested view model and the caption for null in one
        /// test. If either is missing, the result is null.
        /// </summary>
        public string ConcessionCaption => ViewModel?.ConcessionsConfirmationViewModel is
                                      { ConcessionCaption: { } concessionCaption }
            ? concessionCaption
            : null;

        public ObservableCollection<ConfirmationConcessionItemViewModel> ConcessionItems
        {
            // The property has no setter, so bindings can only read the collection through it and
            // cannot replace it.
            get => ViewModel?.ConcessionsConfirmationViewModel is
                       { AdjustedConcessionItems: { } concessionItems }
                ? concessionItems
                : null;
        }

        public string FulfillmentMessage => ViewModel?.ConcessionsConfirmationViewModel is
                                      { FulfillmentMessage: { } fulfillmentMessage }
            ? fulfillmentMessage
            : null;
        
        /// <summary>
        /// A var pattern always matches a non-null object. The false fallback therefore applies
        /// only when ViewModel or ConcessionsConfirmationViewModel is null, not to the flag's own
        /// value.
        /// </summary>
        public bool ShowConcessionsInstructions => ViewModel?.ConcessionsConfirmationViewModel is
                                               { ShowConcessionsInstructions: var showConcessionsInstructions }
            ? showConcessionsInstructions
            : default;


        public string ConcessionHeaderInstruction
        {
            // The getter and the setter walk the same chain down to Confirmation, so reads and
            // writes target the same object.
            get => ViewModel?.ConcessionsConfirmationViewModel is { Confirmation: { } confirmation }
                ? confirmation.ConcessionInstructionHeader
                : null;
            set
            {
                // When Confirmation is absent, the assigned value is dropped rather than stored
                // anywhere.
                if (ViewModel?.ConcessionsConfirmationViewModel?.Confirmation is { } confirmation)
                    confirmation.ConcessionInstructionHeader = value;
            }
        }


        public string ConcessionInstructionDescription
        {
            get => ViewModel?.ConcessionsConfirmationViewModel is { Confirmation: { } confirmation }
                ? confirmation.ConcessionInstruction
                : null;
            set
            {
                if (ViewModel?.ConcessionsConfirmationViewModel?.Confirmation is { } confirmation)
                    confirmation.ConcessionInstruction = value;
            }
        }

        /// <summary>
        /// Unlike the neighbouring flags, this one reads from the page view model directly, not
        /// from ConcessionsConfirmationViewModel.
        /// </summary>
        public bool ShowCardVerificationMessage => ViewModel is { ShowCardVerificationMessage: var showCardVerificationMessage }
            ? showCardVerificationMessage
            : default;

        public string CardVerificationMessage
        {
            get => ViewModel?.ConcessionsConfirmationViewModel is { Confirmation: { } confirmation }
                ? confirmation.CardVerificationMessage
                : null;
            set
            {
                if (ViewModel?.ConcessionsConfirmationViewModel?.Confirmation is { } confirmation)
                    confirmation.CardVerificationMessage = value;
            }
        }
        

        public string PurchaseDateOnlyString => ViewModel is { } viewModel
            ? viewModel.PurchaseDateOnlyString
            : null;

        /// <summary>
        /// The command lives on the page view model.
        /// </summary>
        public ICommand ShowDetailCommand
        {
            // Yields null when ViewModel is not set, leaving the bound control with no command.
            get => ViewModel is { } viewModel
                ? viewModel.ShowDetailCommand
                : null;
        }

        public List<Payment> Payments
        {
            // The setter replaces the whole list reference on Confirmation; it does not merge
            // items into the existing list.
            get => ViewModel?.ConcessionsConfirmationViewModel is { Confirmation: { } confirmation }
                ? confirmation.Payments
                : null;
            set
            {
                if (ViewModel?.ConcessionsConfirmationViewModel?.Confirmation is { } confirmation)
                    confirmation.Payments = value;
            }
        }

        /// <summary>
        /// Reads from ConfirmationViewModel, a different nested view model from the one most other
        /// properties here use.
        /// </summary>
        public string PurchaseAmountString => ViewModel?.ConfirmationViewModel is { } confirmationViewModel
            ? confirmationViewModel.PurchaseAmountString
            : null;

        public bool ShowOldFullRefundMethod =>
            ViewModel?.ConcessionsConfirmationViewModel is { ShowOldFullRefundMethod: var showOldFullRefundMethod }
                ? showOldFullRefundMethod
                : default;

        public string FullRefundDateOnlyString => ViewModel is { } viewModel
            ? viewModel.FullRefundDateOnlyString
            : null;

        public bool HasPartialRefund =>
            ViewModel?.ConcessionsConfirmationViewModel is { HasPartialRefund: var hasPartialRefund }
                ? hasPartialRefund
                : default;

        /// <summary>
        /// As with the other var patterns, false is returned only when ViewModel or
        /// ConfirmationViewModel is null.
        /// </summary>
        public bool ShowConnectionsLayout =>
            ViewModel?.ConfirmationViewModel is { ShowConnectionsLayout: var showConnectionsLayout }
                ? showConnectionsLayout
                : default;

        public string LoyaltyConfirmationTotalMessage
        {
            // This chain needs both Confirmation and its LoyaltyConfirmation to be present; if
            // either is missing, the getter returns null.
            get =>
                ViewModel?.ConcessionsConfirmationViewModel?.Confirmation is
                        { LoyaltyConfirmation: { } loyaltyConfirmation }
                    ? loyaltyConfirmation.TotalMessage
                    : null;
            set
            {
                // The write is skipped whenever LoyaltyConfirmation is null, even if Confirmation
                // exists.
                if (ViewModel?.ConcessionsConfirmationViewModel?.Confirmation?.LoyaltyConfirmation is { } loyaltyConfirmation)
                    loyaltyConfirmation.TotalMessage = value;
            }
        }

        /// <summary>
        /// The property is read-only and returns the list held by LoyaltyConfirmation, or null when
        /// any link in the chain is missing.
        /// </summary>
        public List<LoyaltyResultMessage> ResultMessages =>
            ViewModel?.ConcessionsConfirmationViewModel?.Confirmation?.LoyaltyConfirmation is { } loyaltyConfirmation
                ? loyaltyConfirmation.LoyaltyResultMessages
                : null;

        #endregion

    }
}
