/*
 * Message carrying a MainPageTab, stored as the base Value and in Tab. Tab's public setter lets it
 * differ from Value later.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using Lanrovo.Mobile.Forms.Views;
    using CommunityToolkit.Mvvm.Messaging.Messages;

    public class MainPageGoToTabMessage
        : ValueChangedMessage<MainPageTab>
    {
        public MainPageTab Tab { get; set; }

        public MainPageGoToTabMessage(MainPageTab tab) : base(tab)
        {
            this.Tab = tab;
        }
    }
}
