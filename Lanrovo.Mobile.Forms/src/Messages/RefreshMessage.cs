/*
 * Sends a RefreshFlag, NotDefined by default, as both the base Value and RefreshFlag; setting
 * RefreshFlag later leaves Value unchanged.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
using Lanrovo.Mobile.Forms.Enums;

namespace Lanrovo.Mobile.Forms.Messages
{
    public class RefreshMessage : ValueChangedMessage<RefreshFlag>
    {
        public RefreshFlag RefreshFlag { get; set; }
        public RefreshMessage(RefreshFlag value = RefreshFlag.NotDefined) : base(value)
        {
            RefreshFlag = value;
        }
    }
}
