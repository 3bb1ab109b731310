/*
 * Converts a print-format label into an image resource string for Xamarin.Forms bindings. Convert
 * compares the label against a fixed set and returns the matching string from
 * App.Current.NamedResources. Only the forward direction works.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class PrintTypeToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays empty and is returned when the value is null, is not a string, or has no
            // matching case.
            var returnValue = string.Empty;
            var printType = value as string;

            if (printType != null)
            {
                // String switch matching is exact and case-sensitive, so "xd" or "IMAX 3D " with a
                // trailing space falls through to the empty result.
                switch (printType)
                {
                    case "XD":
                        returnValue = App.Current.NamedResources.xdImage;
                        break;

                    case "RealD 3D":
                        returnValue = App.Current.NamedResources.reald3dImage;
                        break;

                    case "Auro Sound":
                        returnValue = App.Current.NamedResources.auro2Image;
                        break;

                    case "D-BOX":
                        returnValue = App.Current.NamedResources.dboxImage;
                        break;

                    case "Immersive Cinema":
                        returnValue = App.Current.NamedResources.immersiveCinemaImage;
                        break;

                    case "IMAX 2D":
                        returnValue = App.Current.NamedResources.imax2dImage;
                        break;

                    case "IMAX 3D":
                        returnValue = App.Current.NamedResources.imax3dImage;
                        break;

                    case "Ultra 3D":
                        returnValue = App.Current.NamedResources.ultra3dImage;
                        break;

                    case "Dolby Atmos":
                        returnValue = App.Current.NamedResources.dolbyAtmosImage;
                        break;

                }
                
            }
            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any binding that writes back through this converter throws, so it suits one-way
            // bindings only.
            throw new NotImplementedException();
        }
    }
}
