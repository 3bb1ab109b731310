/*
 * Maps a card brand name to its image from the app's NamedResources, giving an empty string for an
 * unknown brand or non-string input.
 */
using System.Globalization;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class CreditCardToImageConverter : EmptyStringForwardOnlyConverterBase<string>
    {
        protected override string Convert(string value, object parameter, CultureInfo culture)
        {
            var returnImage = string.Empty;
            // Spaces are removed and letters uppercased before matching, so "American Express" and
            // "americanexpress" both become AMERICANEXPRESS.
            switch (value.Replace(" ", string.Empty).ToUpper())
            {
                case "VISA":
                    returnImage = App.Current.NamedResources.visaImage;
                    break;
                case "AMERICANEXPRESS":
                    returnImage = App.Current.NamedResources.amexImage;
                    break;
                case "MASTERCARD":
                    returnImage = App.Current.NamedResources.mastercardImage;
                    break;
                case "DISCOVER":
                    returnImage = App.Current.NamedResources.discoverImage;
                    break;
            }
            return returnImage;
        }
    }
}
