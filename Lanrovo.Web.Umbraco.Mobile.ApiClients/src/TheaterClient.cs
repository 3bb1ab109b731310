/*
 * Calls theater lookup, showtime, promo and bulletin endpoints on the base HTTP client, and sets
 * no caching flag of its own. Each method formats its arguments into a path and passes it with GET
 * to InvokeMethodAsync, after the constructor has set ServiceUrl. Floats are written with the
 * invariant culture and dates through ToUrlString. The featured-movie and promo calls choose
 * between a per-customer path and a customer-independent "CS" path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Lanrovo.Web.Umbraco.Mobile.ApiClients.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;

namespace Lanrovo.Web.Umbraco.Mobile.ApiClients
{
    public class TheaterClient : HttpServiceClient
    {
        public TheaterClient()
        {
            ServiceUrl = "Base/Theater/";
        }

        public Task<BaseResponse<TheaterSearchResults>> SearchByCityStateZipAsync(string cityStateZip, float radius, int maxResults)
        {
            // Only spaces are trimmed from the ends; the remaining text, including commas or inner
            // spaces, goes into the path unescaped. A radius of 25.5 is sent as "25.5" in every
            // culture.
            return InvokeMethodAsync<TheaterSearchResults>(ServiceMethod.GET, $"SearchByCityStateZip/{cityStateZip.Trim(' ')}/{radius.ToString(CultureInfo.InvariantCulture)}/{maxResults}");
        }

        public Task<BaseResponse<TheaterSearchResults>> SearchByGeoCoordinatesAsync(float lat, float lon, float radius, int maxResults)
        {
            // The floats are formatted with the invariant culture, so 40.5 is always
            // sent as "40.5".
            return InvokeMethodAsync<TheaterSearchResults>(ServiceMethod.GET, $"SearchByGeoCoordinates/{lat.ToString(CultureInfo.InvariantCulture)}/{lon.ToString(CultureInfo.InvariantCulture)}/{radius.ToString(CultureInfo.InvariantCulture)}/{maxResults}");
        }

        public Task<BaseResponse<TheaterAmenitiesModel>> AmenitiesAsync(int theaterId)
        {
            return InvokeMethodAsync<TheaterAmenitiesModel>(ServiceMethod.GET, $"Amenities/{theaterId}");
        }

        public Task<BaseResponse<BasicTheater>> GetAsync(int theaterId)
        {
            // The path is the bare theater id, e.g. "12".
            return InvokeMethodAsync<BasicTheater>(ServiceMethod.GET, $"{theaterId}");
        }

        public Task<BaseResponse<FeaturedMoviesModel>> FeaturedMoviesAsync(int theaterId, int? customerId = -1)
        {
            // && binds tighter than ||, so the per-customer path is used when the id is positive
            // or when the callback returns false for EnableOptimizedCacheCalls. The callback is
            // only called when there is no positive id. In that second case the id is still
            // written: the default gives "FeaturedMovies/7/-1" and null gives "FeaturedMovies/7/".
            if (customerId.HasValue && customerId.Value > 0 || !CheckCacheabilityHandler(EnableOptimizedCacheCalls))
                return InvokeMethodAsync<FeaturedMoviesModel>(ServiceMethod.GET, $"FeaturedMovies/{theaterId}/{customerId}");
            else
                return InvokeMethodAsync<FeaturedMoviesModel>(ServiceMethod.GET, $"FeaturedMoviesCS/{theaterId}");


        }

        public Task<BaseResponse<List<PromoAd>>> TheaterPromosAsync(int theaterId, int? customerId = -1)
        {
            // Makes the same choice as FeaturedMoviesAsync: customer 5 gives "TheaterPromos/7/5",
            // and no customer with optimized calls enabled gives "TheaterPromosCS/7".
            if (customerId.HasValue && customerId.Value > 0 || !CheckCacheabilityHandler(EnableOptimizedCacheCalls))
                return InvokeMethodAsync<List<PromoAd>>(ServiceMethod.GET, $"TheaterPromos/{theaterId}/{customerId}");
            else
                return InvokeMethodAsync<List<PromoAd>>(ServiceMethod.GET, $"TheaterPromosCS/{theaterId}");
        }

        public Task<BaseResponse<List<DateTime>>> ShowDatesForTheaterAsync(int theaterId)
        {
            return InvokeMethodAsync<List<DateTime>>(ServiceMethod.GET, $"ShowDates/{theaterId}");
        }

        public Task<BaseResponse<List<DateTime>>> ShowDatesForMovieAsync(int theaterId, int movieId)
        {
            return InvokeMethodAsync<List<DateTime>>(ServiceMethod.GET, $"ShowDates/{theaterId}/{movieId}");
        }

        public Task<BaseResponse<TheaterShowTimes>> TheaterShowTimes(int theaterId, DateTime showDate)
        {
            // Month and day are unpadded, so the third month's fifth day is written "3-5-" before
            // the four-digit year, after "TheaterShowTimes/12/".
            return InvokeMethodAsync<TheaterShowTimes>(ServiceMethod.GET, $"TheaterShowTimes/{theaterId}/{showDate.ToUrlString()}");
        }

        public Task<BaseResponse<List<Bulletin>>> GetTheaterBulletinsAsync(int theaterId)
        {
            return InvokeMethodAsync<List<Bulletin>>(ServiceMethod.GET, $"GetTheaterBulletins/{theaterId}");
        }

        public Task<BaseResponse<List<GoNowShowtime>>> GetGoNowShowtimes(int theaterId)
        {
            return InvokeMethodAsync<List<GoNowShowtime>>(ServiceMethod.GET, $"GoNowShowTimes/{theaterId}");
        }
    }
}
