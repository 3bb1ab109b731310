/*
 * Builds the user-facing text for the outcome of adding loyalty points. GetResultMessage picks a
 * sentence by result type and, for limit results, inserts a phrase from GetCategoryCaption for the
 * accumulation type. All members are static, so no instance is needed.
 */
using Autofac;
using Xamarin.Forms;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Utilities;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class LoyaltyAddPointsResultsMessage
	{
		public static string GetCategoryCaption(AccumulationType accumType)
		{
			switch (accumType)
			{
				case AccumulationType.CustomerService:
					return "customer service";

				case AccumulationType.GenesysAcquired:
					return "initial bonus";

				case AccumulationType.Manual:
					// Manual and unlisted types give an empty caption, so a limit sentence then
					// reads "your daily  limit" with two spaces.
					return string.Empty;
					
				// These three purchase-related types share one caption.
				case AccumulationType.ConcessionService:
				case AccumulationType.UberConcession:
				case AccumulationType.PosTransactions:
					return "theatre purchase";
					
				case AccumulationType.PowerToServe:
					return "power to please";
				
				case AccumulationType.CustomerProfileUpdate:
					return "profile update";
				
				case AccumulationType.SocialSharing:
					return "social sharing";
				
				case AccumulationType.ETicketing:
					return "online purchase";
				
				case AccumulationType.XdTicketing:
					return "xdticket purchase";
				
				case AccumulationType.MarathonTicketing:
					return "marathon ticket purchase";
				
				default:
					return string.Empty;
			}
		}
		
		public static string
			GetResultMessage(int points, AccumulationType accumType, AddLoyaltyPointsResultType resultType)
		{
			switch (resultType)
			{
				case AddLoyaltyPointsResultType.Default:
					// Points use thousands separators and the singular only for exactly 1, e.g.
					// 2500 gives "You earned 2,500 points."
					return $"You earned {points:#,##0} {(points != 1 ? "points" : "point")}.";
				
				// Both exceeded results still report the points earned, then add the daily limit
				// note.
				case AddLoyaltyPointsResultType.MaximumPointExceeded:
				case AddLoyaltyPointsResultType.MaximumDayPointExceeded:
					return $"You earned {points:#,##0} {(points != 1 ? "points" : "point")}. You've reached your daily {GetCategoryCaption(accumType)} limit.";
				
				case AddLoyaltyPointsResultType.MaximumDailyPointsReached:
					return $"No points earned. You've already reached your daily {GetCategoryCaption(accumType)} limit.";
				
				case AddLoyaltyPointsResultType.MaximumPointAlreadyReached:
					return $"No points earned. You've already reached your {GetCategoryCaption(accumType)} limit for this item.";
				
				case AddLoyaltyPointsResultType.OptOut:
					return "No points earned. You are not opted into Connections.";
				
				case AddLoyaltyPointsResultType.InvalidData:
					return
						"No points awarded. Something may have gone wrong. Please email customer service at support@example.com.";
				
				// Unknown and any unlisted result type fall back to the plain earned sentence.
				default: // AddLoyaltyPointsResultType.Unknown:
					return $"You earned {points:#,##0} {(points != 1 ? "points" : "point")}.";
			}
		}

		/// <summary>
		/// Fixed text that does not depend on points or type.
		/// </summary>
		public static string GetDefaultResultMessage()
		{
			return "No points earned.";
		}
	}

}
