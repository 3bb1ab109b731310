/*
 * Carries a zip code string as both Value and the read-only ZipCode property; the value is stored
 * as given, null included.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Lanrovo.Mobile.Forms.Messages
{
    public class ZipCodeUpdatedMessage : ValueChangedMessage<string>
    {
        public string ZipCode { get; }

        public ZipCodeUpdatedMessage(string value) : base(value)
        {
            ZipCode = value;
        }
    }
}
