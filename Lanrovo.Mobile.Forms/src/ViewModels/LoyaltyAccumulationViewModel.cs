/*
 * Presents one loyalty accumulation record as display-ready values. Every other property reads
 * from Accumulation, so setting it raises change notification for all of them. With no record set,
 * each property falls back to a neutral value such as 0, empty text, None, Unknown or null.
 */
using System;
using Autofac;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class LoyaltyAccumulationViewModel : TalvabexViewModel
	{
		LoyaltyAccumulation _accumulation;
		
		public LoyaltyAccumulationViewModel(ILifetimeScope scope) : base(scope)
		{
		}

		public LoyaltyAccumulation Accumulation
		{
			get { return _accumulation; }
			set
			{
				_accumulation = value;
				RaiseAllPropertiesChanged();
			}
		}

		public int Id => Accumulation != null ? Accumulation.Id : 0;
		public DateTime? DateAcquired => Accumulation?.Date;
		public string Type => Accumulation != null ? Accumulation.Name : string.Empty;
        public AccumulationType AccumType => Accumulation?.Type ?? AccumulationType.None;
        /// <summary>
        /// Prefers TheaterName; if that is null but TheaterId exists, id 12 gives "Theatre 12";
        /// otherwise empty.
        /// </summary>
        public string Location => Accumulation != null
			? Accumulation.TheaterName ?? (Accumulation.TheaterId.HasValue ? $"Theatre {Accumulation.TheaterId.Value}" : "")
			: string.Empty;
		public int Points => Accumulation?.Points ?? 0;
		public AddLoyaltyPointsResultType ResultCode => Accumulation?.ResultCode ?? AddLoyaltyPointsResultType.Unknown;
		public LoyaltyResultMessage LoyaltyResultMessage => Accumulation?.LoyaltyResultMessage ?? null;



		/// <summary>
		/// A date and a location join with a bar, e.g. "3/7/24  |  Theatre 12"; a blank location
		/// leaves only the date, and no date leaves only the location.
		/// </summary>
		public string StatusLine1 => DateAcquired.HasValue
			? string.IsNullOrWhiteSpace(Location)
				? $"{DateAcquired.Value:M/d/yy}"
				: $"{DateAcquired.Value:M/d/yy}  |  {Location}"
			: Location;

		public string PointsCaption
		{
			get
			{
				if (Accumulation == null) return string.Empty;
				// Refunded replaces the count; otherwise 1500 gives "1,500 Points" and 1 gives "1
				// Point".
				return Accumulation.IsRefunded
					? "Refunded"
					: $"{Accumulation.Points:#,##0}{(Accumulation.Points == 1 ? " Point" : " Points")}";
			}
		}

		public string AcquiredDateCaption
		{
			get
			{
				if (Accumulation == null || !DateAcquired.HasValue) return string.Empty;
				// Pending replaces the formatted date; no date gives empty text.
				return Accumulation.IsPending ? "Pending" : $"{DateAcquired.Value:MMM d, yyyy}";
			}
		}
    }
}
