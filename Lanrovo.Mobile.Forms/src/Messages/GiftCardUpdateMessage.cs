/*
 * Message carrying a GiftCard, kept both as the base Value and in UpdatedGiftCard.
 * UpdatedGiftCard's public setter lets the two differ afterwards.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using Lanrovo.Web.Umbraco.Mobile.ApiModels;
    using CommunityToolkit.Mvvm.Messaging.Messages;

    public class GiftCardUpdateMessage
        : ValueChangedMessage<GiftCard>
    {
        public GiftCard UpdatedGiftCard { get; set; }

        public GiftCardUpdateMessage(GiftCard giftCard) : base(giftCard)
        {
            this.UpdatedGiftCard = giftCard;
        }
    }
}
