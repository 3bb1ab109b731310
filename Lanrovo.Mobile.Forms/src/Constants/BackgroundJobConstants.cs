/*
 * Names the movie-showtime background job, plus a tracer file name and log tag for background
 * jobs.
 */
using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Constants {
    public static class BackgroundJobConstants {
        public const string MovieShowtimeJobName = "Movie-Showtime-Job";

        public const string TracerFilename = "BackgroundJobTracer.txt";
        public const string TracerTag = "BACKGROUND_JOB";
    }
}
