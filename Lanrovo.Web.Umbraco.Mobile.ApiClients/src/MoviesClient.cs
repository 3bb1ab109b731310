/*
 * Builds relative request paths for the movie-listing endpoints from each method's arguments and
 * passes them to the inherited InvokeMethodAsync as GET calls, returning its task without awaiting
 * it. The constructor's ServiceUrl assignment is the only state set here, and every route below is
 * resolved against it.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Lanrovo.Web.Umbraco.Mobile.ApiClients
{
    /// <summary>
    /// Endpoints are appended to "Base/Movies/".
    /// </summary>
    public class MoviesClient : HttpServiceClient
    {
        public MoviesClient()
        {
            ServiceUrl = $"Base/Movies/";
        }

        public Task<BaseResponse<FeaturedScroller>> GetFeaturedScroller()
        {
            return InvokeMethodAsync<FeaturedScroller>(ServiceMethod.GET, "FeaturedScrollerCS");
        }

        public Task<BaseResponse<Movies>> GetMoviesByCategoryAsync(string category)
        {
            // Category text is concatenated without escaping; null gives an empty last segment.
            return InvokeMethodAsync<Movies>(ServiceMethod.GET, "MoviesByCategory/" + category);
        }

        public Task<BaseResponse<Movies>> GetMoviesByZipAndCategoryAsync(string zipCode, string category)
        {
            // Both values are joined unescaped; a null zip code gives "MoviesByZip//" followed by
            // the category, leaving an empty segment.
            return InvokeMethodAsync<Movies>(ServiceMethod.GET, "MoviesByZip/" + zipCode + "/" + category);
        }

        /// <summary>
        /// For example, latitude 40.5, longitude -73.25 and category "Now" give the path
        /// "MoviesByGeoCoordinates/40.5/-73.25/Now".
        /// </summary>
        public Task<BaseResponse<Movies>> GetMoviesByGeoCoordinatesAndCategoryAsync(float latitude, float longitude, string category)
        {
            // Coordinates are formatted with the invariant culture.
            return InvokeMethodAsync<Movies>(ServiceMethod.GET, $"MoviesByGeoCoordinates/{latitude.ToString(CultureInfo.InvariantCulture)}/{longitude.ToString(CultureInfo.InvariantCulture)}/{category}");
        }

        public Task<BaseResponse<List<string>>> GetMovieCategoriesAsync()
        {
            // Unlike the neighbouring routes, this path keeps a trailing slash.
            return InvokeMethodAsync<List<string>>(ServiceMethod.GET, "MovieCategories/");
        }

        public Task<BaseResponse<Dictionary<string,List<FilterItem>>>> GetMoviesFilters()
        {
            return InvokeMethodAsync<Dictionary<string,List<FilterItem>>>(ServiceMethod.GET, "GetMoviesFilters");
        }
    }
}
