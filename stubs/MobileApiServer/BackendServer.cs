// Stand-in for the app's backend (the mobile API the client in 003 calls): ASP.NET Core on
// loopback, answering each route from seed.json and keeping changes in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Lanrovo.MobileApiServer
{
    /// <summary>
    /// One running backend: its address, its data, and the routes of the client's services.
    /// </summary>
    public sealed partial class BackendServer : IAsyncDisposable
    {
        private readonly WebApplication _app;
        private readonly List<Route> _routes = new List<Route>();

        public string Url { get; private set; }

        public Seed Data { get; }

        private BackendServer(Seed data, int port)
        {
            Data = data;
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseKestrel(options => options.Listen(IPAddress.Loopback, port));
            _app = builder.Build();
            _app.Run(Handle);
            AddMobileRoutes();
            AddCustomerRoutes();
            AddHomeRoutes();
            AddTheaterRoutes();
            AddMovieRoutes();
            AddInfoRoutes();
            AddIterableRoutes();
            AddMembershipRoutes();
            AddRewardsRoutes();
            AddAccountRoutes();
            AddTicketRoutes();
        }

        /// <summary>
        /// Starts a backend on 127.0.0.1 (a free port unless one is given) with the data of the seed
        /// folder (the one beside this assembly by default).
        /// </summary>
        public static async Task<BackendServer> StartAsync(int port = 0, string seedFolder = null)
        {
            seedFolder ??= Path.Combine(AppContext.BaseDirectory, "seed");
            var server = new BackendServer(Seed.Load(seedFolder), port);
            await server._app.StartAsync();
            var address = server._app.Services.GetService(typeof(Microsoft.AspNetCore.Hosting.Server.IServer)) as Microsoft.AspNetCore.Hosting.Server.IServer;
            server.Url = address.Features.Get<IServerAddressesFeature>().Addresses.First().TrimEnd('/');
            server.Data.Prepare(server.Url);
            return server;
        }

        public async ValueTask DisposeAsync() => await _app.DisposeAsync();

        private async Task Handle(HttpContext context)
        {
            var body = await new StreamReader(context.Request.Body).ReadToEndAsync();
            var resource = (context.Request.Path.Value ?? "").TrimStart('/') + context.Request.QueryString.Value;

            if (resource.StartsWith("Base/", StringComparison.OrdinalIgnoreCase))
            {
                if (!Signature.IsValid(context.Request.Method, resource, body, context.Request.Headers["CMSTIME"], context.Request.Headers["CMSDATA"]))
                {
                    await Write(context, Reply.Forbidden());
                    return;
                }
            }

            var call = new Call(this, context, resource, body);
            foreach (var route in _routes)
            {
                if (route.Match(context.Request.Method, call))
                {
                    await Write(context, Locked(() => route.Handler(call)));
                    return;
                }
            }
            await Write(context, Reply.NotFound());
        }

        /// <summary>
        /// Handlers change the data in memory one at a time.
        /// </summary>
        private Reply Locked(Func<Reply> handler)
        {
            lock (Data)
                return handler();
        }

        private static async Task Write(HttpContext context, Reply reply)
        {
            context.Response.StatusCode = reply.Status;
            context.Response.ContentType = reply.ContentType;
            await context.Response.WriteAsync(reply.Content ?? "");
        }

        private void Get(string pattern, Func<Call, Reply> handler) => _routes.Add(new Route("GET", pattern, handler));
        private void Post(string pattern, Func<Call, Reply> handler) => _routes.Add(new Route("POST", pattern, handler));
        private void Put(string pattern, Func<Call, Reply> handler) => _routes.Add(new Route("PUT", pattern, handler));
        private void Delete(string pattern, Func<Call, Reply> handler) => _routes.Add(new Route("DELETE", pattern, handler));
    }

    /// <summary>
    /// A route pattern such as "Base/Customer/AccountSummary/{id}/{platform}". Segments may be
    /// empty and a trailing slash is ignored; missing trailing segments read as empty text.
    /// </summary>
    internal sealed class Route
    {
        private readonly string _method;
        private readonly string[] _segments;

        public Func<Call, Reply> Handler { get; }

        public Route(string method, string pattern, Func<Call, Reply> handler)
        {
            _method = method;
            _segments = pattern.Split('/');
            Handler = handler;
        }

        public bool Match(string method, Call call)
        {
            if (!string.Equals(method, _method, StringComparison.OrdinalIgnoreCase))
                return false;

            var path = call.Resource.Split('?')[0];
            if (path.EndsWith("/"))
                path = path.Substring(0, path.Length - 1);
            var segments = path.Split('/');
            if (segments.Length > _segments.Length)
                return false;

            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < _segments.Length; i++)
            {
                var value = i < segments.Length ? segments[i] : "";
                if (_segments[i].StartsWith("{"))
                    values[_segments[i].Trim('{', '}')] = value;
                else if (!string.Equals(_segments[i], value, StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            call.Values = values;
            return true;
        }
    }

    /// <summary>
    /// One request: its route values, body, query and the customer its token belongs to.
    /// </summary>
    public sealed class Call
    {
        private readonly BackendServer _server;

        public Call(BackendServer server, HttpContext context, string resource, string body)
        {
            _server = server;
            Context = context;
            Resource = resource;
            Body = body;
        }

        public HttpContext Context { get; }
        public string Resource { get; }
        public string Body { get; }
        public Dictionary<string, string> Values { get; set; }

        public string this[string name] => Values.TryGetValue(name, out var value) ? value : "";

        public int Int(string name) => int.TryParse(this[name], out var value) ? value : -1;

        public long Long(string name) => long.TryParse(this[name], out var value) ? value : -1;

        public float Float(string name) => float.TryParse(this[name], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : 0;

        public bool Bool(string name) => bool.TryParse(this[name], out var value) && value;

        /// <summary>
        /// Dates travel as M-d-yyyy.
        /// </summary>
        public DateTime Date(string name) => DateTime.ParseExact(this[name], "M-d-yyyy", System.Globalization.CultureInfo.InvariantCulture);

        public string Query(string name) => Context.Request.Query[name].ToString();

        public T BodyAs<T>() => JsonConvert.DeserializeObject<T>(Body);

        /// <summary>
        /// The customer whose token came with the request, or null.
        /// </summary>
        public SeedCustomer TokenCustomer => Tokens.Customer(_server.Data, Context.Request.Headers["CMSTAG"].ToString());

        /// <summary>
        /// Runs the handler for the customer the id names when the token is that customer's;
        /// otherwise the request is refused as the client expects for a bad or expired token, or
        /// for a session on a device two-step verification has still to verify.
        /// </summary>
        public Reply ForCustomer(string idName, Func<SeedCustomer, Reply> handler)
        {
            var customer = TokenCustomer;
            if (customer == null || customer.Customer.Id != Int(idName))
                return Reply.Forbidden();
            if (customer.UnverifiedSessions.Contains(Context.Request.Headers["CMSTAG"].ToString()))
                return Reply.Forbidden(ErrorCodeType.DataValidation, "This device must be verified first.");
            return handler(customer);
        }
    }

    /// <summary>
    /// A reply in the client's envelope: data, messages with the client's error codes, and a cache
    /// time already past, so the app never replays a stale answer.
    /// </summary>
    public sealed class Reply
    {
        public int Status { get; private set; } = 200;
        public string Content { get; private set; }
        public string ContentType { get; private set; } = "application/json";

        private static string Envelope(object data, IEnumerable<StatusMessage> messages)
        {
            var envelope = new Dictionary<string, object>
            {
                ["Data"] = data,
                ["Messages"] = messages?.ToList() ?? new List<StatusMessage>(),
                ["CacheExpiration"] = DateTime.UtcNow.AddSeconds(-1)
            };
            return JsonConvert.SerializeObject(envelope);
        }

        public static Reply Ok(object data) => new Reply { Content = Envelope(data, null) };

        /// <summary>
        /// A business failure: status 200 with an error message (and the data a value type needs).
        /// </summary>
        public static Reply Error(string message, ErrorCodeType code = ErrorCodeType.DataValidation, object data = null) =>
            new Reply { Content = Envelope(data, new[] { new StatusMessage { ErrorCode = code, Type = MessageType.Error, Message = message } }) };

        public static Reply Forbidden(ErrorCodeType? code = null, string message = null) => new Reply
        {
            Status = 403,
            Content = Envelope(null, code == null ? null : new[] { new StatusMessage { ErrorCode = code.Value, Type = MessageType.Error, Message = message } })
        };

        public static Reply NotFound() => new Reply { Status = 404, Content = "" };

        public static Reply Html(string html) => new Reply { Content = html, ContentType = "text/html" };

        /// <summary>
        /// JSON as an outside service writes it, without the envelope.
        /// </summary>
        public static Reply Raw(string json, int status = 200) => new Reply { Status = status, Content = json };
    }
}
