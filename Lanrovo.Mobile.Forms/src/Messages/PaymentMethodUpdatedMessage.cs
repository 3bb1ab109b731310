/*
 * Empty class with no payload that does not derive from ValueChangedMessage.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using CommunityToolkit.Mvvm.Messaging.Messages;

    public class PaymentMethodUpdatedMessage
    {
    }
}
