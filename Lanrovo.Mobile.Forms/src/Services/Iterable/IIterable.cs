using System.Threading.Tasks;
using System.Collections.Generic;
using Lanrovo.Mobile.Forms.Services.Iterable.Responses;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Services.Iterable
{
    /// <summary>
    /// Most calls report success as a Task&lt;bool&gt;. GetMessages instead returns a nullable
    /// response.
    /// </summary>
    public interface IIterable
    {
        /// <summary>
        /// Registers a user device in Iterable.
        /// </summary>
        /// <param name="customer">Lanrovo user information.</param>
        /// <param name="pushToken">Push notification token of the user.</param>
        /// <returns>True when registration was successful.</returns>
        Task<bool> RegisterDeviceAsync(BasicCustomer customer, string pushToken);

        /// <summary>
        /// Tracks when push notifications are being opened on user device.
        /// </summary>
        /// <param name="customer">Lanrovo user information.</param>
        /// <param name="notification">Notification information.</param>
        /// <returns>True when tracking was successful.</returns>
        Task<bool> TrackPushOpenAsync(BasicCustomer customer, LanrovoRemoteNotification notification);

        /// <summary>
        /// Tracks an event in Iterable.
        /// </summary>
        /// <param name="eventName">Name of the event to be tracked.  Needs to be registered in Iterable first.</param>
        /// <param name="customer">Optional,  Lanrovo user information.</param>
        /// <param name="dataFields">Optional,  Custom fields registered in Iterable's event.</param>
        /// <returns>True when tracking was successful.</returns>
        Task<bool> TrackEventAsync(string eventName, BasicCustomer? customer = null, IDictionary<string, string>? dataFields = null);

        /// <summary>
        /// Updates user record in Iterable.
        /// </summary>
        /// <param name="customer">Lanrovo user information.</param>
        /// <returns>True when update was successful.</returns>
        Task<bool> UpdateUserAsync(BasicCustomer customer);

        /// <summary>
        /// As a result of Lanrovo's loyalty systems (Lanrovo Rewards/eCMS) allowing email changes, this method updates
        /// a single users email address within Iterable
        /// </summary>
        /// <param name="customerId">Customer identifier</param>
        /// <param name="newEmail">Updated email address</param>
        /// <returns></returns>
        Task<bool> UpdateEmailAsync(int customerId, string newEmail);

        /// <summary>
        /// Disables push notifications and in-app messages from a user's device
        /// </summary>
        /// <param name="pushToken">Device's </param>
        /// <returns></returns>
        Task<bool> DisableDeviceAsync(string pushToken, string email);

        /// <summary>
        /// Movie, rewards and theater view events have dedicated wrappers. The rewards one takes no
        /// argument and no customer.
        /// </summary>
        Task<bool> TrackMovieViewedEventAsync(BasicMovie movie);

        Task<bool> TrackMovieRewardsViewedEventAsync();

        Task<bool> TrackTheaterPageViewedEventAsync(BasicTheater theater);

        /// <summary>
        /// customer is nullable, so messages can be requested without a signed-in user. The
        /// response itself may also be null.
        /// </summary>
        Task<GetMessagesResponse?> GetMessages(BasicCustomer? customer, int count);

        /// <summary>
        /// Open, click, close and consume all take the Message plus a nullable customer.
        /// </summary>
        Task<bool> TrackInAppMessageOpenAsync(BasicCustomer? customer, Message msg);

        Task<bool> TrackInAppMessageCLickAsync(BasicCustomer? customer, Message msg, string url);

        /// <summary>
        /// closeAction is a plain string, and no enum restricts its values here.
        /// </summary>
        Task<bool> TrackInAppMessageCloseAsync(BasicCustomer? customer, Message msg, string closeAction);

        /// <summary>
        /// deleteAction is likewise a plain string with no enum to restrict it.
        /// </summary>
        Task<bool> InAppMessageConsumeAsync(BasicCustomer? customer, Message msg, string deleteAction);
    }
}
