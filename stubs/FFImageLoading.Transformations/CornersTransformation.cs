// Stand-in for the FFImageLoading.Transformations package (not served here): the corner settings the app gives a CachedImage.
namespace FFImageLoading.Transformations
{
    /// <summary>Rounded or cut corners for an image. The values are kept; nothing is drawn here.</summary>
    public class CornersTransformation
    {
        public CornerTransformType CornersTransformType { get; set; }

        public double TopLeftCornerSize { get; set; }

        public double TopRightCornerSize { get; set; }

        public double BottomLeftCornerSize { get; set; }

        public double BottomRightCornerSize { get; set; }

        public double CropWidthRatio { get; set; }

        public double CropHeightRatio { get; set; }
    }
}
