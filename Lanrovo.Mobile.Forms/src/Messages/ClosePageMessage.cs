/*
 * Carries no data; the static MESSAGE field holds the message's name as a string.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Lanrovo.Mobile.Forms.Messages
{
    public class ClosePageMessage
    {
        public ClosePageMessage() { }

        public static readonly string MESSAGE = "ClosePageMessage";
    }
}
