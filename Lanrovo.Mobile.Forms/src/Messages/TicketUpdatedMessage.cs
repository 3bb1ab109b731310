/*
 * Carries a long confirmation number as both Value and TicketConfirmationNumber; the property's
 * setter is protected, so only subclasses can change it.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Lanrovo.Mobile.Forms.Messages
{
    public class TicketUpdatedMessage : ValueChangedMessage<long>
    {
        public long TicketConfirmationNumber { get; protected set; }

        public TicketUpdatedMessage(long confirmationNumber) : base(confirmationNumber)
        {
            TicketConfirmationNumber = confirmationNumber;
        }
    }
}
