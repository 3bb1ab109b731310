/*
 * Sends JSON requests over HTTP to an external REST service and turns the replies into typed
 * results or exceptions. A subclass sets ServiceAddress, ServiceUrl and optionally an API key and
 * extra headers, and must call SetDefaultRequestHeaders for the key to be sent. InvokeMethodAsync
 * builds each request from those properties and sends it through one HttpClient shared by every
 * instance. It then hands the response to ProcessResponseAsync, which deserializes a 200 body or
 * throws an exception chosen by the status code. Both methods are virtual, so subclasses can
 * replace either step.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.Services
{
    public class TalvabexThirdPartyServiceClient
    {
        /// <summary>
        /// Only POST and PUT carry a request body.
        /// </summary>
        public enum ServiceMethod
        {
            GET,
            POST,
            PUT,
            DELETE
        }
        /// <summary>
        /// Static, so every instance and subclass shares this client and its 20-second timeout; a
        /// request that exceeds the timeout fails inside SendAsync.
        /// </summary>
        private static HttpClient _client = new HttpClient() { Timeout = new TimeSpan(0, 0, 20) };

        /// <summary>
        /// Null until SetDefaultRequestHeaders runs, and no key header is sent while the name is
        /// null.
        /// </summary>
        private string _defaultHeaderName;
        private string _defaultHeaderValue;

        /// <summary>
        /// The service address of the intended serivce api(i.e. https://service.google.com/)
        /// </summary>
        protected string ServiceAddress { get; set; }

        /// <summary>
        /// Service api's url for the intended server request
        /// </summary>
        protected string ServiceUrl { get; set; }

        /// <summary>
        /// Name of the api key expected by the 3rd party service(i.e. ApiKey)
        /// </summary>
        protected string APIKeyName { get; set; }

        /// <summary>
        /// Key value to be used for 3rd party service api call header(i.e. NKHJHD%#)
        /// </summary>
        protected string APIKeyValue { get; set; }

        /// <summary>
        /// Additional headers to be included in all future requests
        /// </summary>
        protected Dictionary<string, string> AdditionalRequestHeaders { get; set; }

        public TalvabexThirdPartyServiceClient() { }

        protected void SetDefaultRequestHeaders()
        {
            // Records the key for this instance only; it is sent with each of its requests.
            // Per-instance headers belong in AdditionalRequestHeaders.
            _defaultHeaderName = APIKeyName;
            // APIKeyName and APIKeyValue must be set before this call, and this call must come
            // before the first request; otherwise nulls are recorded and no key header is sent.
            _defaultHeaderValue = APIKeyValue;
        }

        /// <summary>
        /// Returns the Full Escaped Service Url when given a specific service endpoint specific parameter
        /// Base Url from the initial parameter is combined with the Service Url defined within the class instance
        /// and encoded for compatibility
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        protected string GetFullServiceUrl(string parameters)
        {
            // Joins the three parts with a single slash after the address, so a trailing slash on
            // the address gives "//". For example, "base", "items" and "?q=a b" give
            // "base/items?q=a%20b". The parameters are appended as given, so they must carry their
            // own "/" or "?".
            return Uri.EscapeUriString(ServiceAddress + "/" + ServiceUrl + parameters);
        }

        //////////////////////////////////////////
        // services methods
        //////////////////////////////////////////

        protected virtual async Task<T> InvokeMethodAsync<T>(ServiceMethod method, string parameters, object body = null)
        {
            var sw = Stopwatch.StartNew();

            string bodyContent = string.Empty;
            // The server and the unescaped relative URL are kept separately so they can be
            // reported in any exception thrown while processing the response.
            var requestServer = ServiceAddress;
            var requestUrl = ServiceUrl + parameters;
            string apiUrl = GetFullServiceUrl(parameters);

            // The body is serialized only when one is given; a POST or PUT without a body sends an
            // empty string as JSON content.
            if (body != null)
                bodyContent = JsonConvert.SerializeObject(body);

            using (var request = new HttpRequestMessage())
            {
                request.RequestUri = new Uri(apiUrl);

                // HttpRequestHeaders.Add throws if the name is a content header such as
                // Content-Type.
                if (_defaultHeaderName != null)
                    request.Headers.Add(_defaultHeaderName, _defaultHeaderValue);

                AddAdditionalRequestHeaders(request);


                switch (method)
                {
                    case ServiceMethod.GET:
                        {
                            request.Method = HttpMethod.Get;
                            break;
                        }
                    case ServiceMethod.POST:
                        {
                            request.Method = HttpMethod.Post;
                            request.Content = new StringContent(bodyContent, Encoding.UTF8, "application/json");
                            break;
                        }
                    case ServiceMethod.PUT:
                        {
                            request.Method = HttpMethod.Put;
                            request.Content = new StringContent(bodyContent, Encoding.UTF8, "application/json");
                            break;
                        }
                    case ServiceMethod.DELETE:
                        {
                            request.Method = HttpMethod.Delete;
                            break;
                        }
                    default:
                        {
                            // Reached only when a value outside the four named members is cast to
                            // ServiceMethod.
                            throw new Exception("HTTP method not supported...");
                        }
                }

                // Logs the request line and headers, and logs the body separately when there is
                // one.
                MobileApp.Instance.TraceDebug("Service Client Request", request.ToString());
                if (request.Content != null)
                    MobileApp.Instance.TraceDebug("Service Client Request Content", await request.Content.ReadAsStringAsync());

                // The response is disposed only after ProcessResponseAsync has been awaited, so
                // its content is read while it is still available.
                using (var httpResp = await _client.SendAsync(request))
                {
                    sw.Stop();

                    MobileApp.Instance.TraceDebug("Service Client Response", httpResp.ToString());

                    return await ProcessResponseAsync<T>(httpResp, method, requestServer, requestUrl);
                }
            }
        }

        //////////////////////////////////////////
        // process reponse
        //////////////////////////////////////////
        protected virtual async Task<T> ProcessResponseAsync<T>(HttpResponseMessage httpResp, ServiceMethod method, string requestServer, string requestUrl)
        {
            // Only a 200 status counts as success; any other status, including other 2xx codes,
            // throws. An empty body, or one that deserializes to null such as the JSON literal
            // null, throws too.
            T output = default(T);

            try
            {
                // this is a rest server dependent reponse
                switch (httpResp.StatusCode)
                {
                    case HttpStatusCode.OK:
                        {
                            string obj = await httpResp.Content.ReadAsStringAsync();

                            if (!string.IsNullOrWhiteSpace(obj))
                            {
                                output = JsonConvert.DeserializeObject<T>(obj);

                                if (output == null)
                                    throw new Exception("Error deserializing JSON content in HttpResponseMessage.");

                            }
                            else
                            {
                                throw new Exception("No content in HttpResponseMessage.");
                            }
                            break;
                        }
                    case HttpStatusCode.BadRequest:
                        {
                            throw new RestBadRequest(requestServer, requestUrl, method.ToString(), httpResp.StatusCode.ToString());
                        }
                    case HttpStatusCode.Unauthorized:
                        {
                            throw new RestAuthException(requestServer, requestUrl, method.ToString(), httpResp.StatusCode.ToString());
                        }
                    case HttpStatusCode.Forbidden:
                        {
                            throw new RestAuthException(requestServer, requestUrl, method.ToString(), httpResp.StatusCode.ToString());
                        }
                    case HttpStatusCode.InternalServerError:
                        {
                            throw new RestInternalServerError(requestServer, requestUrl, method.ToString(), httpResp.StatusCode.ToString());
                        }
                    default:
                        {
                            throw new RestUnknownServiceException(requestServer, requestUrl, method.ToString(), httpResp.StatusCode.ToString());
                        }
                }
            }
            catch (RestServiceException)
            {
                // Exceptions caught as RestServiceException pass through unchanged.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure, such as malformed JSON or a missing body, is wrapped with the
                // request details and the status code, and the original is kept as the inner
                // exception.
                throw new RestServiceResponseException(requestServer, requestUrl, method.ToString(), httpResp.StatusCode.ToString(), "Error processing HttpResponseMessage.", e);
            }

            return output;
        }

        private void AddAdditionalRequestHeaders(HttpRequestMessage request)
        {
            // A null dictionary means no extra headers; each entry is added with the same
            // Headers.Add rules as the key header.
            if (AdditionalRequestHeaders == null)
                return;

            foreach (var header in AdditionalRequestHeaders)
            {
                request.Headers.Add(header.Key, header.Value);
            }

        }

    }
}
