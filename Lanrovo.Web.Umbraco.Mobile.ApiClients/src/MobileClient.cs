/*
 * Wraps the service's mobile endpoints. Each method builds a path relative to the "Base/Mobile/"
 * prefix set in the constructor and passes it, with an HTTP verb and sometimes a body, to the
 * inherited InvokeMethodAsync. That call returns a task of a typed BaseResponse. Route values are
 * interpolated straight into path segments without encoding, so a null value becomes an empty
 * segment.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiClients.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Globalization;
using Lanrovo.Framework.Enums;

namespace Lanrovo.Web.Umbraco.Mobile.ApiClients
{
    public class MobileClient : HttpServiceClient
    {
        public MobileClient()
        {
            // Every path below is relative to this prefix, so changing it moves all the calls in
            // this client together.
            ServiceUrl = $"Base/Mobile/";
        }

        /*---------------------------*/
        /* OMNI SEARCH
          /*---------------------------*/
        public Task<BaseResponse<OmniSearchResultsModel>> OmniSearchResultsAsync(string searchTerms)
        {
            // Trim(' ') strips only spaces, not tabs or newlines, and a null searchTerms throws
            // before any request is made; for example " star wars " becomes
            // "OmniSearchResults/star wars".
            return InvokeMethodAsync<OmniSearchResultsModel>(ServiceMethod.GET, $"OmniSearchResults/{searchTerms.Trim(' ')}");
        }

        /*---------------------------*/
        /* CONFIGURATION
		/*---------------------------*/
        public Task<BaseResponse<ConfigSettings>> ConfigurationAsync(int platformId)
        {
            // Unlike the other calls here, it passes a null body and false as the fourth argument
            // of InvokeMethodAsync explicitly.
            return InvokeMethodAsync<ConfigSettings>(ServiceMethod.GET, $"Configuration/{platformId}", null, false);
        }

        /*---------------------------*/
        /* MOBILE DEVICE REGISTRATION
        /*---------------------------*/
        public Task<BaseResponse<MobileRegistration>> RegisterMobileDeviceAsync(MobileRegistration mobileRegistration)
        {
            // The registration object travels as the request body; the trailing slash is part of
            // the path the service receives.
            return InvokeMethodAsync<MobileRegistration>(ServiceMethod.POST, $"RegisterMobileDevice/", mobileRegistration);
        }

        public Task<BaseResponse<MobileRegistration>> UpdateMobileRegistrationUserAsync(string deviceId, int? customerId)
        {
            // A null customerId interpolates as an empty string, so deviceId "abc" with no
            // customer gives "UpdateMobileRegistrationUser/abc/".
            return InvokeMethodAsync<MobileRegistration>(ServiceMethod.POST, $"UpdateMobileRegistrationUser/{deviceId}/{customerId}");
        }

        public Task<BaseResponse<MobileRegistration>> UpdateMobileRegistrationLocationAsync(string deviceId, float? latitude, float? longitude)
        {
            // Null coordinates become empty segments, and float text uses the invariant culture,
            // so the decimal separator in the path is always a period.
            return InvokeMethodAsync<MobileRegistration>(ServiceMethod.POST, $"UpdateMobileRegistrationLocation/{deviceId}/{latitude?.ToString(CultureInfo.InvariantCulture)}/{longitude?.ToString(CultureInfo.InvariantCulture)}/");
        }

        public Task<BaseResponse<MobileRegistration>> UpdateMobileRegistrationDeviceSettingsAsync(string deviceId, int platformId, bool enablePushNotifications, string appVersionNumber)
        {
            // The bool interpolates as "True" or "False", and appVersionNumber is inserted as is,
            // so any slash in it adds extra path segments.
            return InvokeMethodAsync<MobileRegistration>(ServiceMethod.POST, $"UpdateMobileRegistrationDeviceSettings/{deviceId}/{platformId}/{enablePushNotifications}/{appVersionNumber}");
        }

        public Task<BaseResponse<List<Faq>>> GetFaqsv2(string category)
        {
            // The category is the last path segment; a null category yields "Faqsv2/".
            return InvokeMethodAsync<List<Faq>>(ServiceMethod.POST, $"Faqsv2/{category}");
        }

        /*---------------------------*/
        /* FEATURED MOVIES
        /*---------------------------*/
        public Task<BaseResponse<List<PromoAd>>> GetMobileHomePromosAsync()
        {
            // This and the other parameterless calls use fixed paths, so each one requests the
            // same resource every time.
            return InvokeMethodAsync<List<PromoAd>>(ServiceMethod.GET, $"MobileHomePromos");
        }

        public Task<BaseResponse<FeaturedMoviesModel>> FeaturedMoviesAsync()
        {
            return InvokeMethodAsync<FeaturedMoviesModel>(ServiceMethod.GET, $"MobileHomeFeaturedMovies");
        }

        public Task<BaseResponse<Bulletin>> GetBulletinAsync()
        {
            return InvokeMethodAsync<Bulletin>(ServiceMethod.GET, $"MobileBulletin");
        }

        public Task<BaseResponse<bool>> IsDynamicHomeOrder(DateTime? currentDateTime = null)
        {
            // When no time is given, the current local time is used, and FormatTimestamp turns it
            // into the path segment.
            return InvokeMethodAsync<bool>(ServiceMethod.GET, $"IsDynamicHomeOrder/{FormatTimestamp(currentDateTime ?? DateTime.Now)}");
        }

        /*---------------------------*/
        /* GENERIC MESSAGES
        /*---------------------------*/
        public Task<BaseResponse<Dictionary<MobileGenericMessageKey,Message>>> GetGenericMessages()
        {
            // The result is a dictionary keyed by MobileGenericMessageKey, so each generic message
            // is looked up by enum value.
            return InvokeMethodAsync<Dictionary<MobileGenericMessageKey,Message>>(ServiceMethod.GET, $"GetGenericMessages");
        }

        public Task<BaseResponse<GiftCardContent>> GetGiftCardPageContentAsync()
        {
            return InvokeMethodAsync<GiftCardContent>(ServiceMethod.GET, $"GetGiftCardPageContent");
        }
    }
}
