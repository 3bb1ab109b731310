// Stand-in for the Xamarin.Forms.Maps package (not served here): Map as a plain View that keeps its pins in a list.
using System.Collections.Generic;

namespace Xamarin.Forms.Maps
{
    /// <summary>A map: its pins and the region last moved to are kept; nothing is drawn here.</summary>
    public class Map : View
    {
        public MapType MapType { get; set; }

        public bool HasScrollEnabled { get; set; } = true;

        public bool HasZoomEnabled { get; set; } = true;

        public IList<Pin> Pins { get; } = new List<Pin>();

        internal MapSpan Region { get; private set; }

        public void MoveToRegion(MapSpan mapSpan) => Region = mapSpan;
    }

    public enum MapType
    {
        Street
    }
}
