/*
 * Message carrying a CityStateLocation. The constructor stores it as the base Value and in the
 * get-only Location property, so both hold the same reference.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using Lanrovo.Web.Umbraco.Mobile.ApiModels;
    using CommunityToolkit.Mvvm.Messaging.Messages;

    public class CityStateLocationMessage
        : ValueChangedMessage<CityStateLocation>
    {
        public CityStateLocation Location { get; }

        public CityStateLocationMessage(CityStateLocation location) : base(location)
        {
            this.Location = location;
        }
    }
}
