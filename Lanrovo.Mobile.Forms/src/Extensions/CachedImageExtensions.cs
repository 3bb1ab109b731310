/*
 * Sizes a CachedImage from a requested width and a width-to-height ratio.
 */
using FFImageLoading.Forms;

namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class CachedImageExtensions
    {
        public static void ResizeKeepingAspectRatio(this CachedImage cachedImage, double requestedWidth, double aspectRatio)
        {
            cachedImage.WidthRequest = requestedWidth;
            // Height is width divided by the ratio: a width of 300 at ratio 1.5 gives 200, and a
            // ratio of zero gives an infinite height.
            cachedImage.HeightRequest = requestedWidth / aspectRatio;
        }
    }
}
