/*
 * Message carrying a DateTime, copied to the base Value and to SelectedDateTime. SelectedDateTime
 * has a public setter, so it can be changed afterwards without changing Value.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using System;
    using CommunityToolkit.Mvvm.Messaging.Messages;

    public class FindMovieForShowtimeMessage
        : ValueChangedMessage<DateTime>
    {
        public DateTime SelectedDateTime { get; set; }

        public FindMovieForShowtimeMessage(DateTime dateTimeParam) : base(dateTimeParam)
        {
            this.SelectedDateTime = dateTimeParam;
        }
    }
}
