/*
 * Wraps each call of the base HTTP client with one recovery attempt for authentication failures,
 * and adds the signed-in customer's token to request headers. The token lives in one static field
 * shared by all instances, so signing in through any client changes the headers of every later
 * request. When a call fails because the device is unauthorized or the token is rejected, the
 * matching static handler set by the app runs. A token failure then retries the call once, while a
 * device failure returns null without retrying.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lanrovo.Mobile.Common;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Web.Umbraco.Mobile.ApiClients
{
    public class AuthenticatedServiceClient : HttpServiceClient
    {
        private static CustomerTokenModel _token;
        public static RenewAuthTokenHandler RenewAuthToken;
        public static DeviceNeedsAuthorizationHandler DeviceNeedsAuthorization;

        public static CustomerTokenModel Token
        {
            get
            {
                return _token;
            }

            set
            {
                SetToken(value);
            }
        }

        /// <summary>
        /// Every assignment sorts the customer's favorite theaters by ascending Rank, so anyone who
        /// reads Token sees them in rank order; assigning null clears the token and skips the sort.
        /// </summary>
        private static void SetToken(CustomerTokenModel token)
        {
            _token = token;

            if (_token != null)
            {
                _token.Customer.FavoriteTheaters.Sort((x, y) => x.Rank.CompareTo(y.Rank));
            }
        }

        public AuthenticatedServiceClient() :
            base()
        {
        }

        /// <summary>
        /// At most one retry: an auth failure from the first call is caught, the handler runs, and
        /// the second base call is not guarded, so a second failure reaches the caller. When the
        /// needed handler is not set, the original exception is rethrown as it is.
        /// </summary>
        protected override async Task<BaseResponse<T>> DoInvokeMethodAsync<T>(ServiceMethod method, string parameters,
            object body = null)
        {
            BaseResponse<T> response;
            Exception initialException;
            
            try
            {
                response = await base.DoInvokeMethodAsync<T>(method, parameters, body);
                return response;
            }            
            catch (RestUnauthorizedDeviceException ex)
            {
                if (DeviceNeedsAuthorization == null)
                {
                    throw;
                }

                initialException = ex;
            }
            catch (RestAuthException ex)
            {
                if (RenewAuthToken == null)
                {
                    throw;
                }

                initialException = ex;
            }

            // If a handler itself throws, the caller sees the original request's exception, not
            // the handler's.
            try
            {
                if (initialException is RestUnauthorizedDeviceException)
                {
                    await DeviceNeedsAuthorization();
                    // A device that needs authorization is not retried; callers get a null
                    // response and must handle it.
                    return null;
                }

                if (initialException is RestAuthException)
                {
                    await RenewAuthToken();
                }
            }
            catch (Exception)
            {
                throw initialException;
            }

            response = await base.DoInvokeMethodAsync<T>(method, parameters, body);

            return response;
        }

        /// <summary>
        /// Lets callers refresh the token ahead of time; does nothing when no handler is
        /// registered.
        /// </summary>
        public static async Task RenewToken()
        {
            if (RenewAuthToken != null)
            {
                await RenewAuthToken();
            }
        }

        // Include the headers necessary to execute API calls that require authentication.
        public override Dictionary<string, string> GenerateSecurityHeaders(string method, string format,
                                                                          string resource, string body)
        {
            var headers = base.GenerateSecurityHeaders(method, format, resource, body);
            AddAuthTokenHeaders(headers);

            return headers;
        }

        /// <summary>
        /// Static so other requests can add the same headers. With no token nothing is added. Dates
        /// go out in UTC as yyyyMMddTHHmmssZ with a literal T and Z. Dictionary.Add throws on a
        /// duplicate key, so call this once per header set.
        /// </summary>
        public static void AddAuthTokenHeaders(Dictionary<string, string> headers, bool includeCMSTag = true)
        {
            if (Token != null)
            {
                headers.Add("CMSPROF", Token.Customer.ProfileUpdateDate.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'"));
                headers.Add("CMSDATE", Token.TokenExpireDate.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'"));
                if (includeCMSTag)
                {
                    headers.Add("CMSTAG", Token.Token);
                }
            }
        }
    }
}
