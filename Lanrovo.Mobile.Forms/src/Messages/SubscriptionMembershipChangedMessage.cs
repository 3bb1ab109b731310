/*
 * Sends one boolean, false by default, as both the base Value and IsStatusRefreshHandled; the
 * property is settable, and changing it leaves Value as it was sent.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Lanrovo.Mobile.Forms.Messages
{
    public class SubscriptionMembershipChangedMessage : ValueChangedMessage<bool>
    {
        public bool IsStatusRefreshHandled { get; set; }
        public SubscriptionMembershipChangedMessage(bool isStatusRefreshHandled = false) : base(isStatusRefreshHandled)
        {
            IsStatusRefreshHandled = isStatusRefreshHandled;
        }
    }
}
