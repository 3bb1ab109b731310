/*
 * Presents a refund receipt. The constructor takes the refund and a RefundType, and the ticket or
 * concession confirmation is assigned afterwards through public setters. Computed properties
 * format the refund total, tax, upcharge and fees as currency strings. RefundType decides whether
 * the ticket or the concession confirmation supplies the delivery fee, and whether the online-fee
 * line can appear. The showtime and concession item collections start empty.
 */
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class RefundConfirmationViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Fixed at construction; selects which confirmation feeds the fee properties.
        /// </summary>
        private RefundType _refundType;
        private ObservableCollection<ConfirmationShowtimeViewModel> _showtimes;
        private ObservableCollection<ConfirmationConcessionItemViewModel> _concessionItems;

        public RefundConfirmation RefundConfirmation { get; set; }
        public TicketConfirmation TicketConfirmation { get; set; }
        public ConcessionConfirmation ConcessionConfirmation { get; set; }
        public ObservableCollection<ConfirmationShowtimeViewModel> Showtimes
        {
            get
            {
                return _showtimes;
            }
            set
            {
                _showtimes = value;
                RaisePropertyChanged("Showtimes");
            }
        }
        public ObservableCollection<ConfirmationConcessionItemViewModel> ConcessionItems
        {
            get
            {
                return _concessionItems;
            }
            protected set
            {
                _concessionItems = value;
                RaisePropertyChanged("ConcessionItems");
            }
        }
        public List<Coupon> Coupons => RefundConfirmation.Coupons == null ? new List<Coupon>() : RefundConfirmation.Coupons;
        /// <summary>
        /// Formats as the full month name, the unpadded day and a four-digit year, followed by the
        /// word Refund; empty when there is no refund.
        /// </summary>
        public String RefundHeaderDateString => RefundConfirmation == null ? String.Empty : $"{RefundConfirmation.RefundDate:MMMM d, yyyy} Refund";
        public bool ShowCouponInfo => Coupons.Count > 0;
        /// <summary>
        /// The lifted comparison is false when RefundConfirmation is null, which hides the upcharge
        /// line.
        /// </summary>
        public bool ShowPremiumUpcharges => RefundConfirmation?.PremiumUpcharge > 0;
        public String PremiumUpchargeString => RefundConfirmation?.PremiumUpcharge.ToString("C");
        /// <summary>
        /// Requires a ticket-type refund and an assigned ticket confirmation that is flagged as a
        /// refund and has a positive online fee subtotal.
        /// </summary>
        public bool ShowOnlineFeeSubTotal => _refundType == RefundType.TicketConfirmation && TicketConfirmation != null && (TicketConfirmation.IsRefund && TicketConfirmation.OnlineFeeSubTotal > 0);
        public String OnlineFeeSubTotalString => TicketConfirmation?.OnlineFeeSubTotal.ToString("C");
        public string OnlineFeeSubTotalDescription => TicketConfirmation.OnlineFeeListPrice.ToString("C") + $" per ticket. Online fees are waived when you're a {ProgramName} member.";

        /// <summary>
        /// A missing confirmation of the chosen type compares as false, which hides the fee.
        /// </summary>
        public bool ShowConcessionsDeliveryFee =>
            _refundType == RefundType.TicketConfirmation
                ? TicketConfirmation?.ConcessionsDeliveryFee > 0
                : ConcessionConfirmation?.ConcessionsDeliveryFee > 0;

        public String ConcessionsDeliveryFeeString =>
            _refundType == RefundType.TicketConfirmation
                ? TicketConfirmation?.ConcessionsDeliveryFee.ToString("C")
                : ConcessionConfirmation?.ConcessionsDeliveryFee.ToString("C");

        /// <summary>
        /// Uses the current culture's currency format and falls back to an empty string when there
        /// is no refund.
        /// </summary>
        public string RefundAmountString => RefundConfirmation?.RefundTotal.ToString("C") ?? string.Empty;
        public string RefundTaxAmountString => RefundConfirmation?.RefundTax.ToString("C") ?? string.Empty;

        public RefundConfirmationViewModel(ILifetimeScope scope, RefundConfirmation refund, RefundType refundType) : base(scope)
        {
            RefundConfirmation = refund;
            _refundType = refundType;
            Showtimes = new ObservableCollection<ConfirmationShowtimeViewModel>();
            MakeThreadSafe(Showtimes);
            ConcessionItems = new ObservableCollection<ConfirmationConcessionItemViewModel>();
            MakeThreadSafe(ConcessionItems);
        }

        /// <summary>
        /// Derives the pre-tax amount as total minus tax; for example, RefundTotal 25.00 and
        /// RefundTax 2.00 give 23.00. Returns 0 when no refund is set, or after logging when the
        /// subtraction throws.
        /// </summary>
        public decimal CalculateSubtotal()
        {
            decimal subTotal = 0;
            try
            {
                if (RefundConfirmation != null)
                {
                    subTotal = RefundConfirmation.RefundTotal - RefundConfirmation.RefundTax;
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance?.LogException(ex);
            }
            return subTotal;
        }

        public enum RefundType
        {
            TicketConfirmation,
            ConcessionConfirmation
        }
    }
}
