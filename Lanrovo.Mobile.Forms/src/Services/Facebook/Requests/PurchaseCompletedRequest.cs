/*
 * Purchase request shape: its custom event extends the basic one with purchased items, a total
 * value and a currency code.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Lanrovo.Mobile.Forms.Services.Facebook.Requests
{
	public class PurchaseCompletedRequest : BaseCustomEventRequest
	{
		[JsonProperty(PropertyName = "custom_events")]
		public List<PurchaseCustomEventInfo> CustomEvents { get; set; }
	}

	public class PurchaseCustomEventInfo : BaseCustomEventInfo
	{
		/// <summary>
		/// Serialized as fb_content, an array of objects that each have id, quantity, type,
		/// description and price.
		/// </summary>
		[JsonProperty(PropertyName = "fb_content")]
		public List<PurchaseItem> Items { get; set; }

		/// <summary>
		/// Sent as a decimal number taken from the order's total rather than from the items.
		/// </summary>
		[JsonProperty(PropertyName = "_valueToSum")]
		public decimal ValueToSum { get; set; }

		[JsonProperty(PropertyName = "fb_currency")]
		public string Currency { get; set; }
	}

	public class PurchaseItem
	{
		[JsonProperty(PropertyName = "id")]
		public string Id { get; set; }

		[JsonProperty(PropertyName = "quantity")]
		public int Quantity { get; set; }

		[JsonProperty(PropertyName = "type")]
		public string Type { get; set; }

		[JsonProperty(PropertyName = "description")]
		public string Description { get; set; }

		[JsonProperty(PropertyName = "price")]
		public decimal Price { get; set; }
	}
}
