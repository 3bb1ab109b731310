/*
 * Message carrying a GiftCard, stored as the base Value and in RegisteredGiftCard. Reassigning
 * RegisteredGiftCard later does not change Value.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using Lanrovo.Web.Umbraco.Mobile.ApiModels;
    using CommunityToolkit.Mvvm.Messaging.Messages;

    public class GiftCardAddMessage
        : ValueChangedMessage<GiftCard>
    {
        public GiftCard RegisteredGiftCard { get; set; }

        public GiftCardAddMessage(GiftCard giftCard) : base(giftCard)
        {
            this.RegisteredGiftCard = giftCard;
        }
    }
}
