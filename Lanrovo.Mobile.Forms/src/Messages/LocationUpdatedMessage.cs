/*
 * Message carrying a System.Type, stored as the base Value and in CallingContextType, which has a
 * public setter.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using System;
    using CommunityToolkit.Mvvm.Messaging.Messages;

    public class LocationUpdatedMessage
        : ValueChangedMessage<Type>
    {
        public Type CallingContextType { get; set; }

        public LocationUpdatedMessage(Type value) : base(value)
        {
            this.CallingContextType = value;
        }
    }
}
