/*
 * Maps a PrintTypeViewModel's PrintTypeValue to the name of an image resource, returning the name
 * string rather than the image itself. Matching is against a fixed list of format labels; any
 * other label, a null value or a value of another type yields an empty string. ConvertBack throws
 * NotImplementedException, so the converter works only in one-way bindings.
 */
using System;
using System.Globalization;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class PrintTypeToResourceNameConverter : Xamarin.Forms.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var returnImage = string.Empty;

            if (value != null && value is ViewModels.PrintTypeViewModel)
            {
                // The string switch compares ordinally, so "IMAX 3D" maps to "imax3dImage" but
                // "Imax 3D" or a trailing space falls to default and gives an empty string; a null
                // PrintTypeValue also reaches default.
                switch ((value as ViewModels.PrintTypeViewModel).PrintTypeValue)
                {
                    case "Lanrovo XD":
                        returnImage = "xdImage";
                        break;
                    case "RealD 3D":
                        returnImage = "reald3dImage";
                        break;
                    case "Auro Sound":
                        returnImage = "auro2Image";
                        break;
                    case "D-BOX":
                        returnImage = "dboxImage";
                        break;
                    case "D-BOX Some Seats":
                        returnImage = "dboxSomeImage";
                        break;
                    case "Immersive Cinema":
                        returnImage = "immersiveCinemaImage";
                        break;
                    case "IMAX 2D":
                        returnImage = "imax2dImage";
                        break;
                    case "IMAX 3D":
                        returnImage = "imax3dImage";
                        break;
                    case "Ultra 3D":
                        returnImage = "ultra3dImage";
                        break;
                    case "Dolby Atmos":
                        returnImage = "dolbyAtmosImage";
                        break;
                    case "ScreenX":
                        returnImage = "screenXImage";
                        break;
                    default:
                        break;
                }

            }

            return returnImage;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
