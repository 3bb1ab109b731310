/*
 * Builds a rectangle path whose top and bottom edges each dip inward in a smooth notch centered
 * horizontally.
 */
using System;
using Xamarin.Forms.Shapes;

namespace Lanrovo.Mobile.Forms.Utilities
{
    public static class TalvabexGeometryHelper
    {
        public static Geometry CreateNotchedPath(double widthConstraint, double heightConstraint)
        {
            var width = widthConstraint;
            var height = heightConstraint;

            // For width 200, the notch spans about 32.76 units, from about 83.62 to 116.38, with
            // its curve control point about 19.85 inward.
            var notchWidth = width * .16381201;
            var notchCenterHeight = notchWidth / 1.65;

            var halfWidth = width / 2;
            var halfNotch = notchWidth / 2;

            var notchStartPos = halfWidth - halfNotch;
            var notchEndPos = notchStartPos + notchWidth;

            // Invariant formatting keeps '.' as the decimal separator so the path parses in any
            // culture.
            string data = FormattableString.Invariant($"M 0,0 L {notchStartPos},0 S {halfWidth},{notchCenterHeight} {notchEndPos},0 L {width},0 V {height} L {notchEndPos}, {height} S {halfWidth},{height - notchCenterHeight} {notchStartPos},{height} L 0,{height} V 0");

            var geometry = (Geometry)new PathGeometryConverter().ConvertFromInvariantString(data);
            return geometry;
        }
    }
}
