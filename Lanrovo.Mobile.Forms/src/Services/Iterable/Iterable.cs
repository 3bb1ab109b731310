/*
 * Sends push-device, user-profile, event and in-app-message calls to the Iterable API through
 * IterableServiceClient, and reports each outcome as a bool or a response object. Each public
 * method first checks the EnableIterableAPI setting and its required inputs, returning false or
 * null without a network call when they fail. Otherwise it builds a request, awaits a newly
 * created client, and counts the call as successful only when the response Code equals
 * SuccessCode. Exceptions are logged rather than rethrown; RestServiceResponseException is wrapped
 * with request details. The page-view helpers build string data fields and route them through
 * TrackEventAsync, which serializes them to JSON.
 */
using Lanrovo.Mobile.Forms.Services.Iterable.Requests;
using Lanrovo.Mobile.Forms.Services.Iterable.Responses;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.Services.Iterable
{
	public class Iterable : IIterable
	{
		/// <summary>
		/// Sent as the user id by the push-open and in-app-message methods when no customer is
		/// supplied.
		/// </summary>
		private const string AnonymousUserId = "-999";
		/// <summary>
		/// Fallback email for requests without a customer, or in TrackEventAsync for a customer
		/// whose email is null or whitespace.
		/// </summary>
		private const string AnonymousEmail = "anonymous@placeholder.email";
		/// <summary>
		/// Compared with response.Code using ==, so the match is exact and case-sensitive; any
		/// other code counts as failure.
		/// </summary>
		private const string SuccessCode = "Success";
		private IDataPrivacyMgr _dataPrivacyMgr;
		/// <summary>
		/// Key under which the opt-out value is attached to the logged exception when
		/// UpdateUserAsync fails.
		/// </summary>
		private const string AppActivityOptOutName = "appActivityOptOut";
		/// <summary>
		/// Event names and data-field keys sent by the page-view helpers; renaming any of them
		/// changes what the remote service receives.
		/// </summary>
		private const string IterableTrackMoviePageViewedEvent = "moviePageViewed";
		private const string IterableTrackMoviePageMovieIdAttribute = "movieId";
		private const string IterableTrackMoviePageMovieTitleAttribute = "movieTitle";
		private const string IterableTrackMoviePageViewedDateAndTimeAttribute = "moviePageViewedDateTime";

		private const string IterableTrackMovieRewardsPageViewedEvent = "rewardsPageViewed";
		private const string IterableTrackMovieRewardsPageViewedDateAndTimeAttribute = "rewardsPageViewedDateTime";

		private const string IterableTrackTheaterPageViewedEvent = "theaterPageViewed";
		private const string IterableTrackTheaterPageTheaterIdAttribute = "theaterId";
		private const string IterableTrackTheaterPageTheaterNameAttribute = "theaterName";
		private const string IterableTrackTheaterPageViewedDateAndTimeAttribute = "theaterPageViewedDateTime";


		/// <summary>
		/// Read on every call, so a change to the setting applies to the next request without
		/// recreating this object.
		/// </summary>
		private bool IsEnabled
		{
			get
			{
				return MobileApp.Instance.Settings.EnableIterableAPI;
			}
		}

		/// <summary>
		/// Fixed at false, so iOS devices always register with the "APNS" platform and never with
		/// "APNS_SANDBOX".
		/// </summary>
		private bool UsePushNotificationSandbox
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The privacy manager is used only by UpdateUserAsync, to decide the app-activity opt-out
		/// flag.
		/// </summary>
		public Iterable(IDataPrivacyMgr dataPrivacyMgr)
		{
			_dataPrivacyMgr = dataPrivacyMgr;
		}

		/// <summary>
		/// Needs the API enabled, a non-empty token and a non-null customer; any failed check
		/// returns false before a request is built.
		/// </summary>
		public async Task<bool> RegisterDeviceAsync(BasicCustomer customer, string pushToken)
		{
			if (!IsEnabled)
			{
				return false;
			}
			if (string.IsNullOrEmpty(pushToken))
			{
				return false;
			}
			if (customer == null)
			{
				return false;
			}

			bool isSuccess = false;
			var userId = customer.Id.ToString();
			var email = customer.Email;

			// Android maps to "GCM"; every other platform maps to "APNS" because the sandbox flag
			// is false.
			var platform = MobileApp.Instance.Platform == Framework.Enums.Mobile.Platform.Android ?
							"GCM" : UsePushNotificationSandbox ? "APNS_SANDBOX" : "APNS";
			var applicationName = MobileApp.Instance.Platform == Framework.Enums.Mobile.Platform.Android ? "com.lanrovo.mobile" : "com.lanrovo.lanrovoapp";

			try
			{
				var registerDeviceRequest = new RegisterDeviceRequest()
				{
					UserId = userId,
					PreferUserId = true,
					Email = email,
					Device = new Requests.Device
					{
						Token = pushToken,
						Platform = platform,
						ApplicationName = applicationName
					}
				};

				// A new client is created for each call; no client instance is kept between
				// requests.
				var service = new IterableServiceClient();
				var response = await service.RegisterDeviceAsync(registerDeviceRequest);

				isSuccess = response.Code == SuccessCode;
			}
			catch (RestServiceResponseException ex)
			{
				// Token, platform and application name are attached so a failed registration can
				// be traced to the device that sent it.
				var additionalInfo = new Dictionary<string, string>
				{
					{ "Token", pushToken },
					{ "Platform", platform },
					{ "ApplicationName", applicationName }
				};
				var exception = new TalvabexThirdPartyServiceResponseException(ex.RequestServer, ex.RequestUrl, ex.RequestMethod, ex.StatusCode, "Error calling Iterable API - Register Device", ex, additionalInfo);
				MobileApp.Instance.LogException(exception);
			}
			catch (Exception ex)
			{
				MobileApp.Instance.LogException(ex);
			}

			return isSuccess;
		}

		/// <summary>
		/// Customer and data fields are optional; the email falls back to AnonymousEmail when the
		/// customer or its email is null, empty or whitespace.
		/// </summary>
		public async Task<bool> TrackEventAsync(string eventName, BasicCustomer customer = null, IDictionary<string, string> dataFields = null)
		{
			if (!IsEnabled)
			{
				return false;
			}

			bool isSuccessful = false;

			try
			{
				var request = new TrackEventRequest()
				{
					EventName = eventName,
					Email = string.IsNullOrWhiteSpace(customer?.Email) ? AnonymousEmail : customer?.Email
				};

				// Data fields are only serialized when supplied; with null the request's
				// DataFields keeps its default.
				if (dataFields != null)
				{
					var dataFieldsJsonString = await GetDataFieldsJsonStringAsync(dataFields);
					// The JSON written by GetDataFieldsJsonStringAsync is parsed back into a
					// JObject, so every value reaches the request as a JSON string.
					request.DataFields = JObject.Parse(dataFieldsJsonString);
				}

				var service = new IterableServiceClient();
				var response = await service.TrackEventAsync(request);

				isSuccessful = response.Code == SuccessCode;
			}
			catch (Exception ex)
			{
				MobileApp.Instance.LogException(ex);
			}

			return isSuccessful;
		}

		public async Task<bool> TrackPushOpenAsync(BasicCustomer customer, LanrovoRemoteNotification notification)
		{
			if (!IsEnabled)
			{
				return false;
			}

			// A push open is tracked only when the notification has a non-zero CampaignId and a
			// non-empty SourceMessageId; otherwise false is returned without a call.
			if (notification == null || notification.CampaignId == 0 || string.IsNullOrEmpty(notification.SourceMessageId))
			{
				return false;
			}

			bool isSuccessful = false;

			try
			{
				// Unlike TrackEventAsync, the ?? fallbacks apply only to null, so an empty
				// customer email is sent unchanged.
				var request = new TrackPushOpenRequest()
				{
					Email = customer?.Email ?? AnonymousEmail,
					UserId = customer?.Id.ToString() ?? AnonymousUserId,
					CampaignId = notification.CampaignId,
					TemplateId = notification.TemplateId,
					MessageId = notification.SourceMessageId
				};

				var service = new IterableServiceClient();
				var response = await service.TrackPushOpenAsync(request);

				isSuccessful = response.Code == SuccessCode;
			}
			catch (Exception ex)
			{
				MobileApp.Instance.LogException(ex);
			}

			return isSuccessful;
		}

		/// <summary>
		/// The customer's id is sent as the identifier (PreferUserId), together with the opt-out
		/// flag derived from the privacy manager.
		/// </summary>
		public async Task<bool> UpdateUserAsync(BasicCustomer customer)
		{
			if (!IsEnabled)
			{
				return false;
			}

			if (customer == null)
			{
				return false;
			}

			bool isSuccess = false;
			var userId = customer.Id.ToString();
			var email = customer.Email;

			// The privacy check is awaited before the try block; the stored flag is its negation,
			// so allowed tracking sends AppActivityOptOut = false.
			var trackingAllowed = await IsTrackingAllowed();
			var activityOptOut = !trackingAllowed;

			try
			{
				var request = new UpdateUserRequest()
				{
					UserId = userId,
					PreferUserId = true,
					Email = email,
					CustomFields = new UserCustomFields
					{
						AppActivityOptOut = activityOptOut
					}
				};

				var service = new IterableServiceClient();
				var response = await service.UpdateUserAsync(request);

				isSuccess = response.Code == SuccessCode;
			}
			catch (RestServiceResponseException ex)
			{
				var additionalInfo = new Dictionary<string, string>
				{
					{ AppActivityOptOutName, activityOptOut.ToString() }
				};
				var exception = new TalvabexThirdPartyServiceResponseException(ex.RequestServer, ex.RequestUrl, ex.RequestMethod, ex.StatusCode, "Error calling Iterable API - Update User", ex, additionalInfo);
				MobileApp.Instance.LogException(exception);
			}
			catch (Exception ex)
			{
				MobileApp.Instance.LogException(ex);
			}

			return isSuccess;
		}

		/// <summary>
		/// A customer id of zero or less, or an empty new email, returns false without a call; for
		/// example customerId 0 is rejected.
		/// </summary>
		public async Task<bool> UpdateEmailAsync(int customerId, string newEmail)
		{
			if (!IsEnabled)
			{
				return false;
			}

			if (customerId <= 0 || string.IsNullOrEmpty(newEmail))
			{
				return false;
			}

			bool isSuccess = false;

			try
			{
				var request = new UpdateEmailRequest
				{
					CurrentUserId = customerId.ToString(),
					NewEmail = newEmail
				};

				var service = new IterableServiceClient();
				var response = await service.UpdateEmailAsync(request);

				isSuccess = response.Code == SuccessCode;
			}
			catch (Exception ex)
			{
				MobileApp.Instance.LogException(ex);
			}

			return isSuccess;
		}

		/// <summary>
		/// The token is required; the email is optional and is only set on the request when
		/// non-empty.
		/// </summary>
		public async Task<bool> DisableDeviceAsync(string pushToken, string email = null)
		{
			if (!IsEnabled)
			{
				return false;
			}

			if (string.IsNullOrEmpty(pushToken))
			{
				return false;
			}

			bool isSuccess = false;

			try
			{
				var request = new DisableDeviceRequest
				{
					Token = pushToken
				};

				if (!string.IsNullOrEmpty(email))
				{
					request.Email = email;
				}

				var service = new IterableServiceClient();
				var response = await service.DisableDeviceAsync(request);

				isSuccess = response.Code == SuccessCode;
			}
			catch (RestServiceResponseException ex)
			{
				// Only the token is attached to the logged exception; the email is not included.
				var additionalInfo = new Dictionary<string, string>
				{
					{ "Token", pushToken }
				};
				var exception = new TalvabexThirdPartyServiceResponseException(ex.RequestServer, ex.RequestUrl, ex.RequestMethod, ex.StatusCode, "Error calling Iterable API - Disable Device", ex, additionalInfo);
				MobileApp.Instance.LogException(exception);
			}
			catch (Exception ex)
			{
				MobileApp.Instance.LogException(ex);
			}

			return isSuccess;
		}

		/// <summary>
		/// Sends a "moviePageViewed" event with the movie id, title and current UTC time; the
		/// customer comes from Account.Instance and may be null.
		/// </summary>
		public async Task<bool> TrackMovieViewedEventAsync(BasicMovie movie)
		{
			if (movie == null)
			{
				return false;
			}

			bool isTrackSuccess = false;

			try
			{
				Dictionary<string, string> dataFields = new Dictionary<string, string>()
				{
					{ IterableTrackMoviePageMovieIdAttribute, movie.LanrovoId.ToString() },
					{ IterableTrackMoviePageMovieTitleAttribute, movie.Title },
					{ IterableTrackMoviePageViewedDateAndTimeAttribute, DateTime.UtcNow.FormatIso8601Utc() },
				};

				// TrackEventAsync performs the enabled check and the anonymous-email fallback for
				// this event.
				await TrackEventAsync(IterableTrackMoviePageViewedEvent, Account.Instance?.Customer, dataFields);
			}
			catch (Exception ex)
			{
				MobileApp.Instance?.LogException(ex);
			}

			return isTrackSuccess;
		}

		/// <summary>
		/// Sends a "theaterPageViewed" event with the theater id, name and current UTC time for the
		/// current account's customer.
		/// </summary>
		public async Task<bool> TrackTheaterPageViewedEventAsync(BasicTheater theater)
		{
			if (theater == null)
			{
				return false;
			}

			bool isTrackSuccess = false;

			try
			{
				Dictionary<string, string> dataFields = new Dictionary<string, string>()
				{
					{ IterableTrackTheaterPageTheaterIdAttribute, theater.Id.ToString() },
					{ IterableTrackTheaterPageTheaterNameAttribute, theater.Name },
					{ IterableTrackTheaterPageViewedDateAndTimeAttribute, DateTime.UtcNow.FormatIso8601Utc() },
				};

				await TrackEventAsync(IterableTrackTheaterPageViewedEvent, Account.Instance?.Customer, dataFields);
			}
			catch (Exception ex)
			{
				MobileApp.Instance?.LogException(ex);
			}

			return isTrackSuccess;
		}

		/// <summary>
		/// Takes no input and sends only a UTC timestamp; the enabled check happens inside
		/// TrackEventAsync.
		/// </summary>
		public async Task<bool> TrackMovieRewardsViewedEventAsync()
		{
			bool isTrackSuccess = false;

			try
			{
				Dictionary<string, string> dataFields = new Dictionary<string, string>()
				{
					{ IterableTrackMovieRewardsPageViewedDateAndTimeAttribute, DateTime.UtcNow.FormatIso8601Utc() },
				};

				await TrackEventAsync(IterableTrackMovieRewardsPageViewedEvent, Account.Instance?.Customer, dataFields);
			}
			catch (Exception ex)
			{
				MobileApp.Instance?.LogException(ex);
			}

			return isTrackSuccess;
		}

		/// <summary>
		/// Returns null when disabled or when the customer is null; count is passed to the request
		/// without validation.
		/// </summary>
		public async Task<GetMessagesResponse> GetMessages(BasicCustomer customer, int count)
		{
			if (!IsEnabled)
			{
				return null;
			}

			if (customer == null)
			{
				return null;
			}

			var userId = customer.Id.ToString();
			var email = customer.Email;
			// Starts as an empty response, so when the call throws, callers receive this empty
			// object rather than null.
			var response = new GetMessagesResponse();

			try
			{
				var request = new GetMessagesRequest()
				{
					UserId = userId,
					Email = email,
					Count = count
				};

				var service = new IterableServiceClient();
				response = await service.GetMessagesAsync(request);
			}
			catch (RestServiceResponseException ex)
			{
				var exception = new TalvabexThirdPartyServiceResponseException(ex.RequestServer, ex.RequestUrl, ex.RequestMethod, ex.StatusCode, "Error calling Iterable API - Get Messages", ex, null);
				MobileApp.Instance.LogException(exception);
			}
			catch (Exception ex)
			{
				MobileApp.Instance.LogException(ex);
			}

			return response;
		}

		/// <summary>
		/// Records that an in-app message was opened; the message must have a non-empty MessageId,
		/// and a null customer uses the anonymous id and email.
		/// </summary>
		public async Task<bool> TrackInAppMessageOpenAsync(BasicCustomer customer, Message msg)
		{
			if (!IsEnabled)
				return false;

			if (msg == null || string.IsNullOrEmpty(msg.MessageId))
				return false;

			bool isSuccess = false;
			try
			{
				var request = new TrackInAppMessageOpenRequest
				{
					UserId = customer?.Id.ToString() ?? AnonymousUserId,
					Email = customer?.Email ?? AnonymousEmail,
					MessageId = msg.MessageId
				};

				var service = new IterableServiceClient();
				var response = await service.TrackInAppMessageOpen(request);

				isSuccess = response.Code == SuccessCode;
			}
			catch (RestServiceResponseException ex)
			{
				var exception = new TalvabexThirdPartyServiceResponseException(ex.RequestServer, ex.RequestUrl, ex.RequestMethod, ex.StatusCode, "Error calling Iterable API - TrackInAppMessageOpenAsync", ex, null);
				MobileApp.Instance.LogException(exception);
			}
			catch (Exception ex)
			{
				MobileApp.Instance.LogException(ex);
			}

			return isSuccess;
		}

		/// <summary>
		/// Records a click on an in-app message; the clicked url is sent as given, including null
		/// or empty.
		/// </summary>
		public async Task<bool> TrackInAppMessageCLickAsync(BasicCustomer customer, Message msg, string url)
		{
			if (!IsEnabled)
				return false;

			if (msg == null || string.IsNullOrEmpty(msg.MessageId))
				return false;

			bool isSuccess = false;
			try
			{
				var request = new TrackInAppMessageClickRequest
				{
					UserId = customer?.Id.ToString() ?? AnonymousUserId,
					Email = customer?.Email ?? AnonymousEmail,
					MessageId = msg.MessageId,
					ClickedUrl = url
				};

				var service = new IterableServiceClient();
				var response = await service.TrackInAppMessageClick(request);

				isSuccess = response.Code == SuccessCode;
			}
			catch (RestServiceResponseException ex)
			{
				var exception = new TalvabexThirdPartyServiceResponseException(ex.RequestServer, ex.RequestUrl, ex.RequestMethod, ex.StatusCode, "Error calling Iterable API - TrackInAppMessageCLickAsync", ex, null);
				MobileApp.Instance.LogException(exception);
			}
			catch (Exception ex)
			{
				MobileApp.Instance.LogException(ex);
			}

			return isSuccess;
		}

		/// <summary>
		/// Records the closing of an in-app message; closeAction is sent as given, with no
		/// validation.
		/// </summary>
		public async Task<bool> TrackInAppMessageCloseAsync(BasicCustomer customer, Message msg, string closeAction)
		{
			if (!IsEnabled)
				return false;

			if (msg == null || string.IsNullOrEmpty(msg.MessageId))
				return false;

			bool isSuccess = false;
			try
			{
				var request = new TrackInAppMessageCloseRequest
				{
					UserId = customer?.Id.ToString() ?? AnonymousUserId,
					Email = customer?.Email ?? AnonymousEmail,
					MessageId = msg.MessageId,
					CloseAction = closeAction
				};

				var service = new IterableServiceClient();
				var response = await service.TrackInAppMessageClose(request);

				isSuccess = response.Code == SuccessCode;
			}
			catch (RestServiceResponseException ex)
			{
				var exception = new TalvabexThirdPartyServiceResponseException(ex.RequestServer, ex.RequestUrl, ex.RequestMethod, ex.StatusCode, "Error calling Iterable API - TrackInAppMessageCloseAsync", ex, null);
				MobileApp.Instance.LogException(exception);
			}
			catch (Exception ex)
			{
				MobileApp.Instance.LogException(ex);
			}

			return isSuccess;
		}

		/// <summary>
		/// Sends a consume request for the message with the given deleteAction; only the message id
		/// is required.
		/// </summary>
		public async Task<bool> InAppMessageConsumeAsync(BasicCustomer customer, Message msg, string deleteAction)
		{
			if (!IsEnabled)
				return false;

			if (msg == null || string.IsNullOrEmpty(msg.MessageId))
				return false;

			bool isSuccess = false;
			try
			{
				var request = new InAppConsumeRequest
				{
					UserId = customer?.Id.ToString() ?? AnonymousUserId,
					Email = customer?.Email ?? AnonymousEmail,
					MessageId = msg.MessageId,
					DeleteAction = deleteAction
				};

				var service = new IterableServiceClient();
				var response = await service.InAppMessageConsume(request);

				isSuccess = response.Code == SuccessCode;
			}
			catch (RestServiceResponseException ex)
			{
				var exception = new TalvabexThirdPartyServiceResponseException(ex.RequestServer, ex.RequestUrl, ex.RequestMethod, ex.StatusCode, "Error calling Iterable API - InAppMessageConsumeAsync", ex, null);
				MobileApp.Instance.LogException(exception);
			}
			catch (Exception ex)
			{
				MobileApp.Instance.LogException(ex);
			}

			return isSuccess;
		}

		#region Helper Functions.
		/// <summary>
		/// The two boolean arguments are passed as fixed values on every call.
		/// </summary>
		private async Task<bool> IsTrackingAllowed()
		{
			return await _dataPrivacyMgr?.IsTrackingAllowed(false, true);
		}

		/// <summary>
		/// Writes each key/value pair as a string property of one JSON object, letting
		/// JsonTextWriter handle escaping; an empty dictionary yields "{}".
		/// </summary>
		private async Task<string> GetDataFieldsJsonStringAsync(IDictionary<string, string> dataFields)
		{
			var builder = new StringBuilder();
			var stringWriter = new StringWriter(builder);

			using (JsonTextWriter writer = new JsonTextWriter(stringWriter))
			{
				await writer.WriteStartObjectAsync();

				// For example, a single pair movieId = "42" produces {"movieId":"42"}.
				foreach (var dataField in dataFields)
				{
					await writer.WritePropertyNameAsync(dataField.Key);
					await writer.WriteValueAsync(dataField.Value);
				}

				await writer.WriteEndObjectAsync();

				// The text is read from the builder before the using block ends and disposes the
				// writer.
				return builder.ToString();
			}
		}
		#endregion Helper Functions.
	}
}
