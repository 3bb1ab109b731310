/*
 * Holds the chosen quantity for one ticket type, reading name and prices from the TicketPricev2
 * given to the constructor. The increment and decrement commands move Count between 0 and
 * MaxTickets. Every Count assignment raises change notifications for Count, both Can flags and
 * Total. It also broadcasts MsgTicketQuantityUpdated through MessagingCenter, with the line item
 * as sender. MaxTickets depends on IsVR and AvailableTickets.
 */
using System;
using System.Windows.Input;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{

    public class BuyTicketsLineItemViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Sent through MessagingCenter whenever a line's count changes.
        /// </summary>
        public const string MsgTicketQuantityUpdated = "TicketQuantityUpdated";

        private int _count;
        private int _availTickets;
        private bool _isVR;

        public TicketPricev2 PriceInfo { get; protected set; }
        public int Count {
            get { return _count; }
            protected set { 
                _count = value;
                RaisePropertyChanged("Count");
                RaisePropertyChanged("CanIncrementCount");
                RaisePropertyChanged("CanDecrementCount");
                RaisePropertyChanged("Total");
                // The message goes out on every assignment, even when the value is unchanged, such
                // as when the increment handler sets Count to a cap it already equals.
                MessagingCenter.Send(this, MsgTicketQuantityUpdated);
            }
        }

        public string Name { get { return PriceInfo.Name; } }
        public string FormattedOriginalPrice { get { return string.Format("{0:C2}", PriceInfo.OriginalPrice); } }
        public int AvailableTickets {
            get {
                return _availTickets;
            }
            set { 
                _availTickets = value;
                RaisePropertyChanged("AvailableTickets");
            }
        }
        public bool IsVR
        {
            get
            {
                return _isVR;
            }
            set
            {
                _isVR = value;
                RaisePropertyChanged("IsVR");
            }
        }
        public decimal OriginalPrice { get { return PriceInfo.OriginalPrice; } }
        public string FormattedPrice { get { return string.Format("{0:C2}", Price); } }
        public decimal? DiscountPrice { get { return PriceInfo.DiscountPrice; } }
        /// <summary>
        /// A discount replaces the original price when present: OriginalPrice 12.00 with
        /// DiscountPrice 9.50 gives Price 9.50, and with Count 2 Total is 19.00.
        /// </summary>
        public decimal Price { get { return PriceInfo.DiscountPrice ?? PriceInfo.OriginalPrice; } }
        public decimal Total { get { return (Count * Price); } }
        public bool ShowOriginalPrice { get { return PriceInfo.DiscountPrice != null; } }
        /// <summary>
        /// Neither the IsVR nor the AvailableTickets setter raises CanIncrementCount, so bindings
        /// re-read that flag only after the next Count change.
        /// </summary>
        public int MaxTickets { 
            get { 
                // VR lines are capped by the available ticket count; all other lines by a fixed
                // 10.
                if (IsVR) {
                    return AvailableTickets;
                }
                return 10;
            } 
        }

        public BuyTicketsLineItemViewModel(ILifetimeScope scope, TicketPricev2 priceInfo) : base(scope) {
            if (priceInfo == null) { throw new Exception("priceInfo can not be null."); }
            PriceInfo = priceInfo;

            IncrementCountCommand = new Command(IncrementCountHandler);
            DecrementCountCommand = new Command(DecrementCountHandler);
        }
        public ICommand IncrementCountCommand { get; protected set; }
        private void IncrementCountHandler() {
            if (Count < MaxTickets) {
                Count += 1;
            }else {
                Count = MaxTickets;
            }
        }
        public bool CanIncrementCount {
            get {
                if (Count >= MaxTickets) return false;
                return true;
            }
        }
        public ICommand DecrementCountCommand { get; protected set; }
        private void DecrementCountHandler() {
            if (Count > 0) {
                Count -= 1;
            }else {
                Count = 0;
            }
        }
        public bool CanDecrementCount {
            get {
                if (Count <= 0) return false;
                return true;
            }
        }
    }
}
