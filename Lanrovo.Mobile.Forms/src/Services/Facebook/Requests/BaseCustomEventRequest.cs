/*
 * Defines the JSON shape shared by all three Facebook event requests and by the basic custom
 * event; JsonProperty attributes map each property to its wire name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Lanrovo.Mobile.Forms.Services.Facebook.Requests
{
	public class BaseCustomEventRequest
	{
		[JsonProperty(PropertyName = "event")]
		public string Event { get; set; }

		[JsonProperty(PropertyName = "advertiser_tracking_enabled")]
		public int AdvertiserTrackingEnabled { get; set; }

		[JsonProperty(PropertyName = "application_tracking_enabled")]
		public int ApplicationTrackingEnabled { get; set; }

		[JsonProperty(PropertyName = "advertiser_id")]
		public string AdvertiserId { get; set; }

		[JsonProperty(PropertyName = "anon_id")]
		public string AnonId { get; set; }

		/// <summary>
		/// The key is the literal string ud[em], brackets included, not a nested object.
		/// </summary>
		[JsonProperty(PropertyName = "ud[em]")]
		public string HashedEmail { get; set; }

		/// <summary>
		/// Serialized as a JSON array of mixed strings and numbers whose meaning depends on
		/// position.
		/// </summary>
		[JsonProperty(PropertyName = "extinfo")]
		public List<object> ExtendedDeviceInfo { get; set; }
	}

	/// <summary>
	/// Properties a caller leaves unset stay null; activation sets only the event name.
	/// </summary>
	public class BaseCustomEventInfo
	{
		[JsonProperty(PropertyName = "_eventName")]
		public string EventName { get; set; }

		[JsonProperty(PropertyName = "fb_content_type")]
		public string ContentType { get; set; }

		[JsonProperty(PropertyName = "fb_content_id")]
		public string ContentId { get; set; }
	}
}
