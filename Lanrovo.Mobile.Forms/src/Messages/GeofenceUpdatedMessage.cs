/*
 * Message carrying a string identifier, stored as the base Value and in Identifier. A null
 * identifier is stored as given.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using CommunityToolkit.Mvvm.Messaging.Messages;

    public class GeofenceUpdatedMessage
        : ValueChangedMessage<string>
    {
        public string Identifier { get; protected set; }

        public GeofenceUpdatedMessage(string identifier) : base(identifier)
        {
            this.Identifier = identifier;
        }
    }
}
