/*
 * Message carrying a bool, stored as the base Value and in RetainHotMoviePanelFlag. Changing the
 * flag later does not change Value.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using CommunityToolkit.Mvvm.Messaging.Messages;

    public class HotMovieDismissedMessage
        : ValueChangedMessage<bool>
    {
        public bool RetainHotMoviePanelFlag { get; set; }

        public HotMovieDismissedMessage(bool value) : base(value)
        {
            this.RetainHotMoviePanelFlag = value;
        }
    }
}
