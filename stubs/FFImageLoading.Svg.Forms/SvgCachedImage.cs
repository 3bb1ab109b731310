// Stand-in for the FFImageLoading.Svg.Forms package (not served here): SvgCachedImage as a CachedImage whose Source is an .svg path.
using FFImageLoading.Forms;

namespace FFImageLoading.Svg.Forms
{
    /// <summary>
    /// A CachedImage for .svg files. Source takes the path text the XAML and view models give
    /// ("resource://…svg?assembly=…" or a file name) through ImageSource's own conversion from a
    /// string; nothing is rendered here.
    /// </summary>
    public class SvgCachedImage : CachedImage
    {
    }
}
