/*
 * Message with no data; only its type tells subscribers what happened.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    public class GiftCardDeleteMessage
    {
        public GiftCardDeleteMessage()
        {
        }
    }
}
