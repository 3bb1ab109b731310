/*
 * Passes a non-empty string through unchanged and otherwise supplies a fallback URL taken from the
 * converter parameter.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class EmptyImageUrlConverter : EmptyStringForwardOnlyConverterBase<string>
    {
        protected override string Convert(string value, object parameter, CultureInfo culture)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }

            var fallbackUrl = string.Empty;

            if (parameter != null)
            {
                // A DynamicResource parameter is looked up in the application's resources: a hit
                // gives the resource's text, a hit holding null gives an empty string, and a miss
                // or absent resource table gives the key itself.
                var parameterResource = parameter as DynamicResource;
                if (parameterResource != null)
                {
                    object resourceValue = null;
                    fallbackUrl = Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(parameterResource.Key, out resourceValue)
                        ? resourceValue?.ToString() ?? string.Empty
                        : parameterResource.Key;
                }
                else
                {
                    // A plain string parameter is used as the fallback as it is.
                    if (parameter is string parameterString)
                    {
                        fallbackUrl = parameterString;
                    }
                }
            }

            return fallbackUrl;           
        }
    }
}
