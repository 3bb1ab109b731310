using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.Services
{
    /// <summary>
    /// Returns raw image bytes. Both sizes are ints with height first, so swapped arguments still
    /// compile.
    /// </summary>
    public interface IQrCodeService
    {
        /// <summary>
        /// Async Method for Generating a QR Code image from string.
        /// </summary>
        /// <param name="qrCode"></param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        Task<byte[]> GetQrCodeBytesAsync(string qrCode, int height, int width);
    }
}
