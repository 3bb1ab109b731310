/*
 * Message carrying a TheaterHomeViewModel.ShowtimesMode, stored as the base Value and in
 * ShowtimesSortMode, which only this class can set.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using CommunityToolkit.Mvvm.Messaging.Messages;
    using Lanrovo.Mobile.Forms.ViewModels;

    public class SetTheaterHomeSortModeMessage
        : ValueChangedMessage<TheaterHomeViewModel.ShowtimesMode>
    {
        /// <summary>
        /// Static string holding the class name, readable without creating a message.
        /// </summary>
        public static readonly string MESSAGE = "SetTheaterHomeSortModeMessage";

        public TheaterHomeViewModel.ShowtimesMode ShowtimesSortMode { get; private set; }

        public SetTheaterHomeSortModeMessage(TheaterHomeViewModel.ShowtimesMode showtimesMode) 
            : base(showtimesMode)
        {
            this.ShowtimesSortMode = showtimesMode;
        }
    }
}
