// Stand-in for the FFImageLoading.Transformations package (not served here): the circle crop the app gives a CachedImage.
namespace FFImageLoading.Transformations
{
    /// <summary>A circle crop with an optional border. The values are kept; nothing is drawn here.</summary>
    public class CircleTransformation
    {
        public double BorderSize { get; set; }

        /// <summary>The border colour as hex text, for example "#FF0000".</summary>
        public string BorderHexColor { get; set; }
    }
}
