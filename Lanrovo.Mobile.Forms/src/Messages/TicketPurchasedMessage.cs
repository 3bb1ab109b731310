/*
 * Carries an int, 0 by default, as both Value and the settable MovieId property.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Lanrovo.Mobile.Forms.Messages
{
    public class TicketPurchasedMessage : ValueChangedMessage<int>
    {
        public int MovieId { get; set; }

        public TicketPurchasedMessage(int value = 0) : base(value)
        {
            MovieId = value;
        }
    }
}
