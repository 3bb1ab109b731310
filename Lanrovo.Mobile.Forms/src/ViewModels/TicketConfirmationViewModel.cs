/*
 * Builds display text and visibility flags for a purchase confirmation screen from API
 * confirmation models. ConfirmationTicketViewModel wraps one ticket,
 * ConfirmationConcessionItemViewModel wraps one concession line, and TicketConfirmationViewModel
 * reads the inherited PurchaseConfirmation as a TicketConfirmation and exposes its fees, savings,
 * coupons, refunds and showtimes. The display properties are getters worked out from the wrapped
 * model each time they are read. Ticket or ConcessionItem must be set before their captions are
 * read, because several getters dereference them without a null check, and Showtimes should be
 * filled before SetQrCodeDirections is called.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ConfirmationTicketViewModel : TalvabexViewModel
    {
        private ConfirmationTicket _ticket;
        public ConfirmationTicket Ticket
        {
            get => _ticket;
            set
            {
                // TicketCaption is worked out from the ticket, so its change is raised together
                // with Ticket's.
                _ticket = value;
                this.RaisePropertyChanged(nameof(Ticket));
                this.RaisePropertyChanged(nameof(TicketCaption));
            }
        }

        /// <summary>
        /// Has no change notification; TicketCaption reads it to leave the seat out, so it should
        /// be set before the caption is bound.
        /// </summary>
        public bool IsVr { get; set; }

        public string TicketCaption
        {
            get
            {
                // For type "Adult", quantity 2 and seat "A5,A6" on a non-VR ticket this gives
                // "Adult (2) Seat(s) A5,A6"; for a VR ticket or an empty seat it gives "Adult
                // (2)".
                if (!string.IsNullOrEmpty(Ticket.Seat) && !IsVr)
                {
                    return $"{Ticket.TicketType} ({Ticket.Quantity}) Seat(s) {Ticket.Seat}";
                }

                return $"{Ticket.TicketType} ({Ticket.Quantity})";
            }
        }

        public string TicketTypeCaption => $"{Ticket.TicketType} ({Ticket.Quantity})";

        public string SeatCaption => $"Seats: {Ticket.Seat}";

        public bool IsReservedSeating
        {
            get
            {
                if (Ticket == null)
                {
                    return false;
                }
                // A null Seat makes the ?. chain null, which is not equal to true, so a ticket
                // with no seat text counts as reserved. The "General" match is case-sensitive.
                if (Ticket.Seat?.Contains("General") == true)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// True only when the original price is present and positive, the current price is present,
        /// and the two differ; for example, original 12.00 and price 9.50 gives true, and a missing
        /// current price gives false.
        /// </summary>
        public bool ShowOriginalPrice
        {
            get
            {
                if (Ticket.OriginalTicketPrice.HasValue)
                {
                    if (Ticket.OriginalTicketPrice.Value > 0)
                    {
                        if (Ticket.TicketPrice.HasValue)
                        {
                            return Ticket.TicketPrice.Value != Ticket.OriginalTicketPrice.Value;
                        }
                    }
                }
                return false;
            }
        }

        public string OriginalPriceFormatted
        {
            get
            {
                // A missing price is shown as zero in the current culture's currency format rather
                // than as empty text.
                if (!Ticket.OriginalTicketPrice.HasValue)
                {
                    decimal  zero = 0;
                    return zero.ToString("C");
                }

                return Ticket.OriginalTicketPrice.Value.ToString("C");
            }
        }

        public string TicketPriceFormatted
        {
            get
            {
                if (!Ticket.TicketPrice.HasValue)
                {
                    decimal zero = 0;
                    return zero.ToString("C");
                }

                return Ticket.TicketPrice.Value.ToString("C");
            }
        }

        public string DiscountPriceDescriptionFormatted
        {
            get
            {
                // Whitespace-only descriptions give empty text, so the view shows no empty
                // parentheses.
                if (!string.IsNullOrWhiteSpace(Ticket.DiscountPriceDescription))
                {
                    return "(" + Ticket.DiscountPriceDescription + ")";
                }

                return string.Empty;
            }
        }

        public ConfirmationTicketViewModel(ILifetimeScope scope) : base(scope)
        {
        }
    }

    public class ConfirmationConcessionItemViewModel : TalvabexViewModel
    {
        private ConcessionItem _concessionItem;
        public ConcessionItem ConcessionItem
        {
            get => _concessionItem;
            set
            {
                _concessionItem = value;
                this.RaisePropertyChanged(nameof(ConcessionItem));
            }
        }

        public string ProductName
        {
            get
            {
                // The variant name is preferred, and the product name is used only when the
                // variant name is null or empty.
                if (!string.IsNullOrEmpty(ConcessionItem.ProductVariantName))
                {
                    return ConcessionItem.ProductVariantName;
                }

                return ConcessionItem.ProductName;
            }
        }

        public string FormattedLineItem
        {
            // Uses the variant name only, with no fallback to ProductName; variant "Large" with
            // quantity 2 gives "Large (2)", and the alternate form below gives "2 Large".
            get => $"{ConcessionItem.ProductVariantName} ({ConcessionItem.Quantity})";
        }

        public string FormattedLineItemAlt
        {
            get => $"{ConcessionItem.Quantity} {ConcessionItem.ProductVariantName}";
        }

        public string ProductSubTotalFormatted => this.ConcessionItem.ProductSubTotal.ToString("C");

        /// <summary>
        /// The null-conditional chain makes a missing item or note read as false here and as null
        /// in ProductIngredient.
        /// </summary>
        public bool ShowProductIngredient => !string.IsNullOrWhiteSpace(this.ConcessionItem?.IngredientNote);

        public string ProductIngredient => this.ConcessionItem?.IngredientNote?.Trim();

        public ConfirmationConcessionItemViewModel(ILifetimeScope scope) : base(scope)
        {
        }

        /// <summary>
        /// Copies only the name, variant, quantity, image URL and subtotal, so IngredientNote stays
        /// unset and ShowProductIngredient is false for items built this way.
        /// </summary>
        public ConfirmationConcessionItemViewModel(ILifetimeScope scope, ConcessionItem item) : base(scope)
        {
            ConcessionItem = new ConcessionItem()
            {
                ProductName = item.ProductName,
                ProductVariantName = item.ProductVariantName,
                Quantity = item.Quantity,
                ConcessionItemImageUrl = item.ConcessionItemImageUrl,
                ProductSubTotal = item.ProductSubTotal
            };
        }
    }

    public class TicketConfirmationViewModel : PurchaseConfirmationViewModel
    {
        /// <summary>
        /// The as-cast yields null when the base confirmation is another type, which is why most
        /// members below use ?. on it.
        /// </summary>
        public TicketConfirmation TicketConfirmation => PurchaseConfirmation as TicketConfirmation;

        public string QrCodeDirections { get; protected set; }

        public void SetQrCodeDirections()
        {
            // Any non-VR showtime gives the general podium text. Otherwise the print type of the
            // first VR showtime is used; with no showtimes at all, FirstOrDefault gives null,
            // which is interpolated as empty text.
            if (Showtimes.Where(x => x.IsVr == false).Any())
            {
                QrCodeDirections = "Show this barcode at the theatre podium.";
            }
            else
            {
                var printTypes = Showtimes.Where(x => x.IsVr == true).Select(x => x.Showtime.PrintType);
                var printType = printTypes.FirstOrDefault();
                QrCodeDirections = $"Show this barcode at the {printType} podium.";
            }
            // The setter does not notify, so the change is raised here after the text is chosen.
            RaisePropertyChanged(nameof(QrCodeDirections));
        }

        public bool ShowCouponInfo => this.Coupons.Count > 0;

        public List<Coupon> Coupons
        {
            get
            {
                // An empty list is returned instead of null so that ShowCouponInfo can read Count.
                if(TicketConfirmation.Coupons == null)
                {
                    return new List<Coupon>();
                }
                return TicketConfirmation.Coupons;
            }
        }

        /// <summary>
        /// When TicketConfirmation is null the lifted comparison null &gt; 0 is false, so the row
        /// is hidden; the matching string properties return null in that case.
        /// </summary>
        public bool ShowDiscountDaySavings => TicketConfirmation?.DiscountDaySavingsAmount > 0;

        public string DiscountDaySavingsTitle => TicketConfirmation?.DiscountDaySavingsTitle;

        public string DiscountDaySavingsAmountString => TicketConfirmation?.DiscountDaySavingsAmount.ToString("C");

        public bool ShowPremiumUpcharges => TicketConfirmation?.PremiumUpcharge > 0;

        public string PremiumUpchargeString => TicketConfirmation?.PremiumUpcharge.ToString("C");

        public bool ShowOnlineFeeSubTotal => TicketConfirmation?.OnlineFeeSubTotal > 0;

        public string OnlineFeeSubTotalString => TicketConfirmation?.OnlineFeeSubTotal.ToString("C");

        public string OnlineFeeSubTotalDescription => $"{TicketConfirmation.OnlineFeeListPrice.ToString("C")} per ticket. Online fees are waived when you're a {ProgramName} member.";

        public bool ShowSubscriptionSavings => TicketConfirmation?.SubscriptionSavings > 0;

        public string SubscriptionSavingsHeaderTitle
        {
            get
            {
                // Falls back to a fixed header when the server text is null, empty or whitespace.
                if(!string.IsNullOrWhiteSpace(TicketConfirmation?.SubscriptionsSavingsHeaderText))
                {
                    return TicketConfirmation?.SubscriptionsSavingsHeaderText;
                }

                return "Movie Club Savings";
            }
        }
        public string SubscriptionSavingsString => TicketConfirmation?.SubscriptionSavings.ToString("C");

        public bool ShowConcessionsInstructions => TicketConfirmation?.ConcessionInstructionHeader != null && TicketConfirmation?.ConcessionInstruction != null;

        public bool ShowConcessionsDeliveryFee => TicketConfirmation?.ConcessionsDeliveryFee > 0;

        public string ConcessionsDeliveryFeeString => TicketConfirmation?.ConcessionsDeliveryFee.ToString("C");

        public string OrderNumber => TicketConfirmation == null ? string.Empty : TicketConfirmation.OrderNumber;

        public bool HasOrderNumber => TicketConfirmation == null ? false : !string.IsNullOrEmpty(TicketConfirmation.OrderNumber);

        public string GetConcessionFeeMessage
        {
            get
            {
                // An order number selects the pickup label; without one the delivery label is
                // used.
                if (HasOrderNumber)
                {
                    return "Guest Pickup Fee";
                }

                return "Concession Delivery Fee";
            }
        }

        public bool HasPartialRefund => this.PartialRefunds?.Count > 0;

        public bool ShowOldFullRefundMethod => this.IsRefund && this.PartialRefunds.Count < 1;

        /// <summary>
        /// With PartialRefunds not null, every branch comes down to PartialRefunds.Count &gt; 0
        /// whatever IsRefund is. When IsRefund is true, ShowOldFullRefundMethod is its complement.
        /// </summary>
        public bool ShowPartialRefund
        {
            get
            {
                if(this.IsRefund && this.PartialRefunds.Count > 0)
                {
                    return true;
                }

                if (this.IsRefund && this.PartialRefunds.Count < 1)
                {
                    return false;
                }

                return this.HasPartialRefund;
            }
        }

        private ObservableCollection<ConfirmationShowtimeViewModel> _showtimes;
        public ObservableCollection<ConfirmationShowtimeViewModel> Showtimes
        {
            get => _showtimes;
            set
            {
                _showtimes = value;
                this.RaisePropertyChanged(nameof(Showtimes));
            }
        }

        private ObservableCollection<RefundConfirmationViewModel> _partialRefunds;
        public ObservableCollection<RefundConfirmationViewModel> PartialRefunds
        {
            get => _partialRefunds;
            set
            {
                _partialRefunds = value;
                // HasPartialRefund is raised only when the collection is replaced; adding items to
                // the existing collection does not raise it.
                this.RaisePropertyChanged(nameof(PartialRefunds));
                this.RaisePropertyChanged(nameof(HasPartialRefund));
            }
        }

        public TicketConfirmationViewModel(ILifetimeScope scope) : base(scope)
        {
            // Starting with empty collections lets the Count and Where calls above run before any
            // data is loaded.
            this.Showtimes = new ObservableCollection<ConfirmationShowtimeViewModel>();
            this.PartialRefunds = new ObservableCollection<RefundConfirmationViewModel>();
            this.RaiseAllPropertiesChanged();
        }

        public decimal CalculateSubtotal()
        {
            decimal subtotal = 0;
            try
            {
                if (TicketConfirmation != null)
                {
                    // For example, amount 25.40 and tax 2.10 give 23.30. A null confirmation gives
                    // 0.
                    subtotal = TicketConfirmation.Amount - TicketConfirmation.Tax;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception is logged when an app instance exists, and the method then returns
                // the initial 0.
                MobileApp.Instance?.LogException(ex);
            }

            return subtotal;
        }
    }
}
