/*
 * Maps a bool to the favorite or unfavorite image from the app's NamedResources; non-bool input
 * yields an empty string.
 */
using System.Globalization;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class IsFavoriteImageConverter : EmptyStringForwardOnlyConverterBase<bool>
    {
        protected override string Convert(bool value, object parameter, CultureInfo culture)
        {
            if (!value)
            {
                return App.Current.NamedResources.unfavoriteImage;
            }
            return App.Current.NamedResources.favoriteImage;
        }
    }
}
