/*
 * Maps a bool to the radio-on or radio-off image from the app's NamedResources; non-bool input
 * yields an empty string.
 */
using System.Globalization;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class BoolToRadioButtonImageConverter : EmptyStringForwardOnlyConverterBase<bool>
    {
        protected override string Convert(bool value, object parameter, CultureInfo culture)
        {
            if (!value)
            {
                return App.Current.NamedResources.radioOffImage;
            }
            return App.Current.NamedResources.radioOnImage;
        }
    }
}
