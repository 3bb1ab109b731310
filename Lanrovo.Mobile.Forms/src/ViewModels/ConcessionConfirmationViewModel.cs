/*
 * Backs the food-and-drink confirmation screen. Nearly every property reads the base
 * PurchaseConfirmation cast to ConcessionConfirmation, and most return an empty string, false or
 * null when it is null or of another type. Caption, item list and image come from the adjusted
 * item collection; the original items are exposed for other screens. The constructor creates all
 * three collections empty. QrCodeDirections is stored rather than computed, so SetQrCodeDirections
 * must be called once the confirmation is available. The barcode command opens the ticket barcode
 * page in the current modal stack or in a new one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Plugin.Calendars.Abstractions;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ConcessionConfirmationViewModel : PurchaseConfirmationViewModel
    {
        private ObservableCollection<ConfirmationConcessionItemViewModel> _originalConcessionItems;
        private ObservableCollection<ConfirmationConcessionItemViewModel> _adjustedConcessionItems;

        private ObservableCollection<RefundConfirmationViewModel> _partialRefunds;

        /// <summary>
        /// The 'as' cast yields null for any other confirmation type, so the properties below guard
        /// against null.
        /// </summary>
        public ConcessionConfirmation Confirmation => PurchaseConfirmation as ConcessionConfirmation;
        public string MovieImageUrl
        {
            get
            {
                if (Confirmation == null) return string.Empty;

                return Confirmation.MovieImageUrl;
            }
        }
        /// <summary>
        /// Coupons never returns null, so this check needs no null guard.
        /// </summary>
        public bool ShowCouponInfo
        {
            get
            {
                return Coupons.Count > 0;
            }
        }
        public List<Coupon> Coupons
        {
            get
            {
                if (Confirmation?.Coupons == null)
                    return new List<Coupon>();
                else
                    return Confirmation.Coupons;
            }
        }
        public string OrderNumber
        {
            get
            {
                if (Confirmation == null) return string.Empty;

                return Confirmation.OrderNumber;
            }
        }
        public bool HasOrderNumber
        {
            get
            {
                if (Confirmation == null) return false;

                return !string.IsNullOrEmpty(Confirmation.OrderNumber);
            }
        }
        /// <summary>
        /// With no confirmation the lifted comparison of null with 0 is false.
        /// </summary>
        public bool ShowSubscriptionSavings => Confirmation?.SubscriptionsSavings.Count > 0;
        public bool ShowConcessionsInstructions => Confirmation?.ConcessionInstructionHeader != null && Confirmation?.ConcessionInstruction != null;
        
        /// <summary>
        /// Delivery to the seat wins over pickup; pickup is chosen only when an order number exists
        /// and shows the pickup time in the short time pattern ("t"); otherwise the server's
        /// fulfillment message is shown, which is null when there is no confirmation.
        /// </summary>
        public string FulfillmentMessage
        {
            get
            {
                if (IsDeliveryToSeat)
                {
                    return $"Delivery to Seat {Confirmation.ConcessionDeliveryMessage}";
                }
                else if (HasOrderNumber)
                {
                    return $"Guest Pick Up {Confirmation.PickupTime:t}";
                }
                else return Confirmation?.ConcessionFulfillmentMessage;
            }
        }

        /// <summary>
        /// Compares the stored type id with the DeliveryToSeat enum value; a null confirmation
        /// gives false.
        /// </summary>
        public bool IsDeliveryToSeat => Confirmation?.FulFillmentTypeId == (int)Framework.Enums.Mobile.FulFillmentType.DeliveryToSeat ? true : false;

        /// <summary>
        /// Items with quantities 2 and 1 give "Food &amp; Drink Order (3)"; a null collection makes
        /// Sum null, giving "Food &amp; Drink Order ()".
        /// </summary>
        public string ConcessionCaption
        {
            get
            {
                var l = "Food & Drink Order ({0})";

                return string.Format(l, AdjustedConcessionItems?.Sum(x => x.ConcessionItem.Quantity));
            }
        }
        /// <summary>
        /// Items A, B and C give "A, B, C": every item except the last is followed by ", ".
        /// </summary>
        public string ConcessionListString
        {
            get
            {
                var text = string.Empty;

                if (AdjustedConcessionItems == null || AdjustedConcessionItems.Count <= 0)
                    return text;

                for (int i = 0; i < AdjustedConcessionItems.Count; i++)
                {
                    text += i < AdjustedConcessionItems.Count - 1 ? AdjustedConcessionItems[i].FormattedLineItemAlt + ", " : AdjustedConcessionItems[i].FormattedLineItemAlt;
                }

                return text;
            }
        }
        /// <summary>
        /// Takes the first item image URL that makes url non-empty; an empty string does not end
        /// the search, but a whitespace-only one does and is then replaced by the placeholder. An
        /// empty item list returns an empty string, not the placeholder.
        /// </summary>
        public string ConcessionImageUrl
        {
            get
            {
                var url = string.Empty;

                if (AdjustedConcessionItems == null || AdjustedConcessionItems.Count <= 0)
                    return url;

                foreach (var concessionItem in AdjustedConcessionItems)
                {
                    if (String.IsNullOrEmpty(url))
                    {
                        if (concessionItem.ConcessionItem.ConcessionItemImageUrl != null)
                            url = concessionItem.ConcessionItem.ConcessionItemImageUrl;
                    }
                }

                if (String.IsNullOrWhiteSpace(url))
                    url = App.Current.NamedResources.posterPlaceholder;

                return url;
            }
        }
        public bool ShowConcessionsDeliveryFee => IsDeliveryToSeat;
        /// <summary>
        /// "C" formats the fee as currency in the current culture; null when there is no
        /// confirmation.
        /// </summary>
        public string ConcessionsDeliveryFeeString => Confirmation?.ConcessionsDeliveryFee.ToString("C");
        public ObservableCollection<ConfirmationConcessionItemViewModel> OriginalConcessionItems
        {
            get
            {
                return _originalConcessionItems;
            }
            protected set
            {
                _originalConcessionItems = value;
                RaisePropertyChanged(nameof(OriginalConcessionItems));
            }
        }
        public ObservableCollection<ConfirmationConcessionItemViewModel> AdjustedConcessionItems
        {
            get
            {
                return _adjustedConcessionItems;
            }
            protected set
            {
                _adjustedConcessionItems = value;
                RaisePropertyChanged(nameof(AdjustedConcessionItems));
            }
        }
        public string ShowtimeString => Confirmation?.StartTime.FormatShowtime();
        public string ShowtimeTheaterString => Confirmation?.StartTime.FormatShowtimeTime() + " at " + Confirmation?.Theater.Name;
        public BasicTheater Theater => Confirmation?.Theater;
        /// <summary>
        /// HasPartialRefund is derived from this collection, so its change is raised together with
        /// the collection's.
        /// </summary>
        public ObservableCollection<RefundConfirmationViewModel> PartialRefunds
        {
            get { return _partialRefunds; }
            set
            {
                _partialRefunds = value;
                RaisePropertyChanged();
                RaisePropertyChanged($"{nameof(HasPartialRefund)}");
            }
        }
        public bool HasPartialRefund => PartialRefunds?.Count > 0;
        public bool ShowOldFullRefundMethod => IsRefund && PartialRefunds.Count < 1;
        /// <summary>
        /// For a refund the answer comes straight from PartialRefunds.Count; otherwise it comes
        /// from HasPartialRefund, which also handles a null collection.
        /// </summary>
        public bool ShowPartialRefunds
        {
            get
            {
                if (IsRefund && PartialRefunds.Count > 0) return true;
                else if (IsRefund && PartialRefunds.Count < 1) return false;
                else return HasPartialRefund;
            }
        }

        public string QrCodeDirections
        {
            get;
            protected set;
        }

        /// <summary>
        /// QrCodeDirections has an auto setter that raises nothing, so this method raises the
        /// change itself; without a confirmation the directions become empty.
        /// </summary>
        public void SetQrCodeDirections()
        {
            if (Confirmation != null)
            {
                if (IsDeliveryToSeat)
                {
                    QrCodeDirections = $"Your food will be delivered to your seat {Confirmation.ConcessionDeliveryMessage}";
                }
                else
                {
                    QrCodeDirections = $"Pick up your order at your theatre's designated concession counter or pick-up rack using your order number or QR code.";
                }
            }
            else
                QrCodeDirections = string.Empty;

            RaisePropertyChanged(nameof(QrCodeDirections));
        }

        public ICommand ShowConcessionsBarCodeCommand { get; protected set; }

        /// <summary>
        /// Needs a non-null Confirmation; its Confirmation number is read through the base
        /// PurchaseConfirmation type. If modal navigation already exists, the barcode page is
        /// pushed within it; otherwise a new modal is opened.
        /// </summary>
        private async Task ShowConcessionsBarCodeHandler()
        {
            var showBarCodeParamters = new TicketBarcodeScanViewModel.Parameter()
            {
                ConfirmationNumber = ((PurchaseConfirmation)Confirmation).Confirmation,
                OrderNumber = Confirmation.OrderNumber,
                SelectedTicketType = TicketBarcodeScanViewModel.TicketType.SIATTicket,
                ShowtimeDate = Confirmation.StartTime,
                ShowTimeId = Confirmation.ShowTimeId
            };

            if (NavigationService.ModalNavigationExists)
            {
                await Navigate<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(showBarCodeParamters, true);
            }
            else
            {
                await NavigateModal<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(showBarCodeParamters, true);
            }
        }

        /// <summary>
        /// Each collection is passed to MakeThreadSafe right after it is created and before any
        /// item is added.
        /// </summary>
        public ConcessionConfirmationViewModel(ILifetimeScope scope) : base(scope)
        {
            OriginalConcessionItems = new ObservableCollection<ConfirmationConcessionItemViewModel>();
            MakeThreadSafe(OriginalConcessionItems);

            AdjustedConcessionItems = new ObservableCollection<ConfirmationConcessionItemViewModel>();
            MakeThreadSafe(AdjustedConcessionItems);

            PartialRefunds = new ObservableCollection<RefundConfirmationViewModel>();
            MakeThreadSafe(PartialRefunds);

            ShowConcessionsBarCodeCommand = SetupAsyncCommand(ShowConcessionsBarCodeHandler);
        }
        /// <summary>
        /// Subtotal is the amount minus tax, e.g. 25.50 - 2.04 = 23.46. A missing confirmation, or
        /// an exception (which is logged), returns 0.
        /// </summary>
        public decimal CalculateSubtotal()
        {
            try
            {
                if (Confirmation != null)
                    return Confirmation.Amount - Confirmation.Tax;
            }
            catch (Exception e)
            {
                MobileApp.Instance?.LogException(e);
            }

            return new decimal();
        }
    }
}
