/*
 * Declares callback delegate types for cacheability checks, device authorization, token renewal,
 * saving credentials, breadcrumbs, performance tracing, app-info headers and app version checks,
 * plus the HTTP verb enum that the clients pass to InvokeMethodAsync.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Lanrovo.Framework.Enums;
using Lanrovo.Web.Umbraco.Mobile.ApiClients.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json.Converters;

namespace Lanrovo.Web.Umbraco.Mobile.ApiClients
{
    public delegate bool CheckCacheabilityHandler(string name);
    public delegate Task DeviceNeedsAuthorizationHandler();
    public delegate void FirebasePerformancebHandler(string fullRequestUrl, bool start);
    public delegate Dictionary<string, string> GenerateAppInfoHeadersHandler();
    public delegate void LeaveBreadcrumbHandler(string name, IDictionary<string, string> properties = null);
    public delegate Task RenewAuthTokenHandler();
    public delegate Task SaveUpdatedCredentials(string username, string password);

    /// <summary>
    /// The explicit values 0 to 3 fix each verb's integer, so reordering the members would not
    /// change any value that is stored or cast from int.
    /// </summary>
    public enum ServiceMethod
    {
        GET = 0,
        POST = 1,
        PUT = 2,
        DELETE = 3,
    }

    public delegate void VerifyAppVersionHandler(string requestServer, string requestUrl, string method);
}
