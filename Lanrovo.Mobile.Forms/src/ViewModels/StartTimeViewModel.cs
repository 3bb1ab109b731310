/*
 * Represents one start-time button for a showtime, exposing its time label, seat status and
 * fraction of seats left. Tapping it runs ShowBuyTicketsHandler: if the showtime is sellable it
 * shows progress, renews the token and asks a logged-in user to verify, records analytics and
 * tracking, then opens either the in-app ticket picker or the purchase view, depending on
 * UseWebTicketSelector. Any exception is logged, and progress is dismissed in finally.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Framework.Enums;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services.Teal;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
   public class StartTimeViewModel : TalvabexViewModel
    {
        public BasicShowtime Showtime
        {
            get { return _showtime; }
            set
            {
                _showtime = value;
                RaisePropertyChanged("Showtime");
            }
        }
        BasicShowtime _showtime;

		#region Properties

		/// <summary>
		/// "t" is the culture's short time pattern, e.g. "7:30 PM" under en-US.
		/// </summary>
		public string EventStartTime => _showtime.StartTime.ToString("t");
		/// <summary>
		/// Joins the movie id with the 24-hour time, so id 123 at 19:05 gives "1231905".
		/// </summary>
		public string FormattedAutoID => $"{_movie.LanrovoId}{_showtime.StartTime:HHmm}";
		public string SeatStatus
		{
			get
			{
                // Sold out is tested first, so a sold-out VR showtime reads "Sold Out" rather than
                // "Past"; a non-VR showtime that isn't sold out gets an empty label, and a VR one
                // with 4 seats left reads "4 Left".
                if (Showtime.Status == Lanrovo.Framework.Enums.Showtime.StatusType.SoldOut || Showtime.SeatsAvailable < 1)
				{
					return "Sold Out";
				}
				else if (!Showtime.IsSellable() && Showtime.IsVR)
				{
					return "Past";
				}
                
                if (Showtime.IsVR) 
                {
                    return $"{Showtime.SeatsAvailable} Left";
                }
                
                return string.Empty;
			}
		}

		public float PercentAvailable
		{
			get
			{
				if (!CanSellTicket)
					return 0.0f;

				// E.g. 30 of 120 seats gives 0.25; unsellable showtimes report 0.
				return (float)Showtime.SeatsAvailable / Showtime.TotalSeats;
			}
		}

		public List<AccessibilityAttribute> AccessibilityAttributes
		{
			get => _accessibilityAttributes;
			set
			{
				_accessibilityAttributes = value;
				RaisePropertyChanged("AccessibilityAttributes");
			}
		}

		public bool CanSellTicket
		{
			get
			{
				// Requires both IsSellable and a status other than SoldOut; the seat count is not
				// checked here, unlike in SeatStatus.
				if (Showtime.IsSellable() && (Showtime.Status != Lanrovo.Framework.Enums.Showtime.StatusType.SoldOut))
					return true;

				return false;
			}
		}
		#endregion

		public ICommand ShowBuyTicketsCommand { get; set; }

		private List<AccessibilityAttribute> _accessibilityAttributes;

		protected BasicMovie _movie;
		protected BasicTheater _theater;
		string _printTypeName;

		public StartTimeViewModel(ILifetimeScope scope) : base(scope)
		{
			ShowBuyTicketsCommand = SetupAsyncCommand(ShowBuyTicketsHandler, false, true);
		}

		public StartTimeViewModel(ILifetimeScope scope, BasicTheater theater, string printTypeName, BasicShowtime startTime, BasicMovie movie = null): this(scope)
		{
			_movie = movie;
			_theater = theater;
			_printTypeName = printTypeName;
			// This writes IsVR onto the caller's BasicShowtime object itself; with no movie it is
			// set to false.
			startTime.IsVR = movie?.FlagVirtualReality ?? false;
			Showtime = startTime;     
		}

		public async Task ShowBuyTicketsHandler()
		{
			try
			{ 
				if(IsShowtimeSellable(Showtime))
				{
					ShowProgress();

					var stopWatch = new Stopwatch();
					stopWatch.Start();

					var eventProperties = new Dictionary<string, string>();

					if (Account.Instance.IsLoggedIn)
					{
						await RenewToken();
						// When verification fails the handler returns early and no analytics or
						// navigation happen.
						if (!await ValidatedUser($"Verify with {Account.Instance.AuthType}", $"Verify your {Account.Instance.AuthTypeScanCaption} to continue with checkout."))
						{
                            DismissProgress();
                            return;
						}

						// Analytics record the customer's Id for signed-in users and "Guest"
						// otherwise.
						eventProperties.Add("CustomerId", Account.Instance.Customer.Id.ToString());
					}
					else
					{
						eventProperties.Add("CustomerId", "Guest");
					}
					
					eventProperties.Add("Purchase Started", "Purchase Started");
					Analytics.MeasureEvent("Purchase", eventProperties);

					TealiumService.TrackShowtimeClick(_movie.LanrovoId, _movie.Title, _showtime.StartTime);

					// Built on every purchase, but it is only passed on when the web ticket
					// selector is enabled.
					var param = new BuyTicketsPurchaseViewModel.Parameters()
					{
						Movie = _movie,
						Showtime = _showtime,
						PurchaseUrl = new BuyTicketsUrlHelper(_theater, _movie, _showtime, _printTypeName, new List<BuyTicketsLineItemViewModel>()).GetPurchaseUrl(true)
					};

					stopWatch.Stop();
					// Without the web ticket selector the ticket types are picked in the app first.
					if (!MobileApp.Instance.Settings.UseWebTicketSelector)
					{
						// Theater, movie, showtime and attributes are handed to the picker as JSON
						// strings.
						await NavigateModal<BuyTicketsViewModel, BuyTicketsViewModel.Parameters>(new BuyTicketsViewModel.Parameters
						{
							Theater = JsonConvert.SerializeObject(_theater),
							Movie = JsonConvert.SerializeObject(_movie),
							Showtime = JsonConvert.SerializeObject(_showtime),
							PrintTypeName = _printTypeName,
							AccessibilityAttrubutes = JsonConvert.SerializeObject(AccessibilityAttributes)
						});
					}
					else
					{
						await NavigateModal<BuyTicketsPurchaseViewModel, BuyTicketsPurchaseViewModel.Parameters>(param);
					}
				}
			} 
			catch(System.Exception e)
			{
                // Errors are only logged, with no message shown; the null-conditional skips
                // logging when there is no app instance.
                MobileApp.Instance?.LogException(e);
			}
			finally
			{
				// Runs on every path, including a showtime that is not sellable and an early
				// return.
				DismissProgress();
			}
		}
	}
}
