/*
 * Maps a notification type name to an image from the app's named resources. It matches five known
 * names without regard to case. Unknown names and inputs of the wrong type fall back to the
 * informational message image.
 */
using System.Globalization;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class NotificationTypeToImageConverter : ForwardOnlyConverterBase<string, string>
    {
        /// <summary>
        /// Read once, when the class is first used, so App.Current must already be set by then.
        /// </summary>
        private static readonly string DefaultResult = App.Current.NamedResources.informationalMessageImage;

        protected override string Convert(string value, object parameter, CultureInfo culture)
        {
            // The value is only lower-cased, not trimmed, so a name with surrounding spaces
            // matches no case and gets the default image.
            var trimmedLowerCaseValue = value.ToLower();

            switch (trimmedLowerCaseValue)
            {
                case "advancedticketimage":
                    return App.Current.NamedResources.advancedTicketImage;
                case "informationalmessageimage":
                    return App.Current.NamedResources.informationalMessageImage;
                case "purchaseconfirmationimage":
                    return App.Current.NamedResources.purchaseConfirmationImage;
                case "rewardearnedimage":
                    return App.Current.NamedResources.rewardEarnedImage;
                case "rewardunlockedimage":
                    return App.Current.NamedResources.rewardUnlockedImage;
            }

            return DefaultResult;
        }

        /// <summary>
        /// Gives the same fallback image that an unknown name gets.
        /// </summary>
        protected override string TypeMismatchResult => DefaultResult;
    }
}
