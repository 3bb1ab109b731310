/*
 * Message carrying a zip code string, stored as the base Value and in SelectedZipCode. The
 * string's format is not checked.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using CommunityToolkit.Mvvm.Messaging.Messages;

    public class ZipCodeEntryMessage
        : ValueChangedMessage<string>
    {
        public string SelectedZipCode { get; set; }

        public ZipCodeEntryMessage(string zipCode) : base(zipCode)
        {
            this.SelectedZipCode = zipCode;
        }
    }
}
