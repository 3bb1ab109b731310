namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A movie from the recommendation engine.
    /// </summary>
    public class RecommendedMovieItem
    {
        /// <summary>
        /// Holds the movie id after a '|' delimiter, e.g. "movie|1234".
        /// </summary>
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
