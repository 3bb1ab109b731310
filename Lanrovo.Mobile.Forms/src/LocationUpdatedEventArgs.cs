/*
 * Carries a zip code, float latitude and longitude, and a movie detail mode as event data.
 */
using Lanrovo.Mobile.Forms.Enums;
using System;

namespace Lanrovo.Mobile.Forms
{
    public class LocationUpdatedEventArgs:EventArgs
    {
        public string ZipCode { get; set; }
        public float Latitude { get; set; }
        public float Longitude { get; set; }
        public MovieDetailMode DetailsMode { get; set; }
    }
}
