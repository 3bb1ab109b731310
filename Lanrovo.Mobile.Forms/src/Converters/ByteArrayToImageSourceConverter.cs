using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Converters
{
    /// <summary>
    /// Shows image bytes, such as a QR code's, each time in a fresh stream.
    /// </summary>
    public class ByteArrayToImageSourceConverter : ForwardOnlyConverterBase<byte[], ImageSource>
    {
        protected override ImageSource Convert(byte[] value, object parameter, CultureInfo culture)
        {
            return ImageSource.FromStream(() => new MemoryStream(value));
        }
    }
}
