/*
 * Has no payload; receivers respond to the message type alone.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Lanrovo.Mobile.Forms.Messages
{
    public class TicketRefundMessage
    {
        public TicketRefundMessage() { }
    }
}
