 /*
  * Turns a BasicMovie API model into a MovieMetaData by assigning ten same-named properties one to
  * one, with no conversion or defaulting; any other MovieMetaData properties keep their initial
  * values.
  */
 using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class APIModelExtensions
    {
        /// <summary>
        /// basicMovie must not be null, because every property is read from it.
        /// </summary>
        public static MovieMetaData ToMovieMetaData(this BasicMovie basicMovie)
        {
            return new MovieMetaData()
            {
                LanrovoId = basicMovie.LanrovoId,
                HiResMoviePosterUrl = basicMovie.HiResMoviePosterUrl,
                Title = basicMovie.Title,
                MpaaRating = basicMovie.MpaaRating,
                FlagVirtualReality = basicMovie.FlagVirtualReality,
                FlagAdvancedTickets = basicMovie.FlagAdvancedTickets,
                RunTime = basicMovie.RunTime,
                Synopsis = basicMovie.Synopsis,
                PrimaryTrailer = basicMovie.PrimaryTrailer,
                PrimaryMovieStill = basicMovie.PrimaryMovieStill
            };
        }
    }
}
