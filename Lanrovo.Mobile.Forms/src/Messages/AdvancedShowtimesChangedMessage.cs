/*
 * Message carrying a DateTime. The constructor passes the date to the base Value and also copies
 * it into AdvancedShowtimeDate.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using System;
    using CommunityToolkit.Mvvm.Messaging.Messages;

    public class AdvancedShowtimesChangedMessage
        : ValueChangedMessage<DateTime>
    {
        public DateTime AdvancedShowtimeDate { get; protected set; }

        public AdvancedShowtimesChangedMessage(DateTime setDate) : base(setDate)
        {
            this.AdvancedShowtimeDate = setDate;
        }
    }
}
