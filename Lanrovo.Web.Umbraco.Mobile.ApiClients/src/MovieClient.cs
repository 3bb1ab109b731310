/*
 * Wraps the movie endpoints under the "Base/Movie/" prefix. Each method formats its route values
 * into a relative path and passes it to the inherited InvokeMethodAsync for a typed BaseResponse.
 * Dates go through the ToUrlString extension. Coordinates are written with the invariant culture,
 * so they keep a period as the decimal separator on any device locale. Only the promo call chooses
 * between routes, depending on the cacheability check and whether a customer is known.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiClients.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Lanrovo.Web.Umbraco.Mobile.ApiClients
{
    public class MovieClient : HttpServiceClient
    {
        public MovieClient(bool useMoviesController = false)
        {
            // Whatever argument is passed, every call goes under this prefix.
            ServiceUrl = $"Base/Movie/";
        }

        public Task<BaseResponse<Movie>> MovieAsync(int movieId)
        {
            return InvokeMethodAsync<Movie>(ServiceMethod.GET, $"Movie/{movieId}");
        }

        public Task<BaseResponse<List<PromoAd>>> MoviePromosAsync(int movieId, int? theaterId = -1, int? customerId = -1)
        {
            // When the cacheability check fails, the legacy route sends theater and customer; the
            // default -1 values appear literally, and a null appears as an empty segment.
            if (!CheckCacheabilityHandler(EnableOptimizedCacheCalls))
                return InvokeMethodAsync<List<PromoAd>>(ServiceMethod.GET, $"MoviePromos/{movieId}/{theaterId}/{customerId}");

            // service calls for data that is generic will not include customer id, should be flagged as cacheable
            if (customerId.HasValue && customerId.Value > 0)
                return InvokeMethodAsync<List<PromoAd>>(ServiceMethod.GET, $"MoviePromosV2/{movieId}/{customerId}");

            // With no positive customer the request carries only the movie, so movieId 12 with
            // customerId 0, -1 or null gives "MoviePromosCS/12".
            return InvokeMethodAsync<List<PromoAd>>(ServiceMethod.GET, $"MoviePromosCS/{movieId}");
        }

        public Task<BaseResponse<MovieShowTimes>> SelectedTheaterMovieShowtimes(int movieId, int theaterId, System.DateTime showDate)
        {
            return InvokeMethodAsync<MovieShowTimes>(ServiceMethod.GET, $"MovieShowTimes/{movieId}/{theaterId}/{showDate.ToUrlString()}");
        }

        public Task<BaseResponse<List<MovieShowTimes>>> NearByTheatersMovieShowtimes(int movieId, System.DateTime showDate, int theaterId)
        {
            // The path order differs from the parameter order: the date comes before theaterId.
            return InvokeMethodAsync<List<MovieShowTimes>>(ServiceMethod.GET, $"NearByShowTimesByTheater/{movieId}/{showDate.ToUrlString()}/{theaterId}");
        }

        public Task<BaseResponse<int>> GetNearestTheaterIdByGeoCoordinates(float lat, float lon)
        {
            // With the invariant culture, 40.5f is written as "40.5" even on a locale that uses a
            // comma.
            return InvokeMethodAsync<int>(ServiceMethod.GET, $"GetNearestTheaterIdByGeoCoordinates/{lat.ToString(CultureInfo.InvariantCulture)}/{lon.ToString(CultureInfo.InvariantCulture)}/");
        }

        public Task<BaseResponse<List<MovieShowTimes>>> NearByShowTimesByZip(int movieId, System.DateTime showDate, string zipCode)
        {
            return InvokeMethodAsync<List<MovieShowTimes>>(ServiceMethod.GET, $"NearByShowTimesByZip/{movieId}/{showDate.ToUrlString()}/{zipCode}");
        }

        public Task<BaseResponse<List<MovieShowTimes>>> NearByShowTimesByGeoCoordinates(int movieId, System.DateTime showDate, float lat, float lon)
        {
            // The coordinates use the invariant culture, so the decimal separator is always a period.
            return InvokeMethodAsync<List<MovieShowTimes>>(ServiceMethod.GET, $"NearByShowTimesByGeoCoordinates/{movieId}/{showDate.ToUrlString()}/{lat.ToString(CultureInfo.InvariantCulture)}/{lon.ToString(CultureInfo.InvariantCulture)}/");
        }

        public Task<BaseResponse<List<System.DateTime>>> MovieShowDatesByZip(int movieId, string zipCode)
        {
            // The zip code is inserted unencoded, and the path ends with a slash.
            return InvokeMethodAsync<List<System.DateTime>>(ServiceMethod.GET, $"MovieShowDatesByZip/{movieId}/{zipCode}/");
        }

        public Task<BaseResponse<List<System.DateTime>>> MovieShowDatesByGeoLocation(int movieId, float lat = 0, float lon = 0)
        {
            // With the default coordinates, the path ends in "/0/0/".
            return InvokeMethodAsync<List<System.DateTime>>(ServiceMethod.GET, $"MovieShowDatesByGeoLocation/{movieId}/{lat.ToString(CultureInfo.InvariantCulture)}/{lon.ToString(CultureInfo.InvariantCulture)}/");
        }

        public Task<BaseResponse<int>> GetMovieIdFromUrlTitle(string urlMovieTitle)
        {
            // The title is concatenated unencoded, so a null title gives "GetMovie/".
            return InvokeMethodAsync<int>(ServiceMethod.GET, "GetMovie/" + urlMovieTitle);
        }

        public Task<BaseResponse<Bulletin>> GetMovieBulletin(int movieId)
        {
            return InvokeMethodAsync<Bulletin>(ServiceMethod.GET, $"MovieBulletin/{movieId}");
        }

        public Task<BaseResponse<MovieMini>> GetHotMoviePanel()
        {
            return InvokeMethodAsync<MovieMini>(ServiceMethod.GET, "GetHotMoviePanel");
        }
    }
}
