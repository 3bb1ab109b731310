// Stand-in for the Xamarin.Forms.Maps package (not served here): Pin, a labelled place on a Map.
using System;

namespace Xamarin.Forms.Maps
{
    public class Pin
    {
        public PinType Type { get; set; }

        public Position Position { get; set; }

        public string Label { get; set; }

        public string Address { get; set; }

#pragma warning disable CS0067 // A tap on the pin's info window raises it on a phone; nothing is drawn here to tap.
        public event EventHandler InfoWindowClicked;
#pragma warning restore CS0067
    }

    public enum PinType
    {
        Place
    }
}
