/*
 * Activation request: the shared request fields plus a list of plain custom events.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Lanrovo.Mobile.Forms.Services.Facebook.Requests
{
	public class ActivateAppRequest : BaseCustomEventRequest
	{
		[JsonProperty(PropertyName = "custom_events")]
		public List<BaseCustomEventInfo> CustomEvents { get; set; }
	}
}
