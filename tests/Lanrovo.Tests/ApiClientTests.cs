using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using Xunit;

namespace Lanrovo.Tests
{
    /// <summary>
    /// Drives 003's clients against a listener on 127.0.0.1 that answers each request with a
    /// fixed status and body, and keeps the request for the test to read.
    /// </summary>
    public sealed class ApiClientTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private HttpListenerRequest _request;
        private string _requestBody;
        private int _status = 200;
        private string _body = "{}";

        public ApiClientTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            _ = Task.Run(Serve);

            HttpServiceClient.GlobalServiceAddress = $"http://127.0.0.1:{port}";
            HttpServiceClient.CheckCacheabilityHandler = name => false;
            HttpServiceClient.FirebasePerformancebHandler = (url, start) => { };
            HttpServiceClient.LeaveBreadcrumbHandler = (name, properties) => { };
            ServiceClientCache.Initialize(new MemoryFileHandler());
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }

                _request = context.Request;
                using (var reader = new System.IO.StreamReader(context.Request.InputStream))
                    _requestBody = reader.ReadToEnd();
                context.Response.StatusCode = _status;
                var bytes = Encoding.UTF8.GetBytes(_body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private void Answer<T>(int status, ErrorCodeType code, string message)
        {
            _status = status;
            _body = JsonConvert.SerializeObject(new BaseResponse<T>
            {
                Messages = { new StatusMessage { ErrorCode = code, Type = MessageType.Error, Message = message } }
            });
        }

        private static string Sign(string input, string key)
        {
            using (var hmac = new HMACSHA256(Encoding.ASCII.GetBytes(key)))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(input)));
        }

        [Fact]
        public async Task RequestCarriesTheSignatureOfItsMethodResourceAndBody()
        {
            _status = 403;

            await Assert.ThrowsAsync<RestAuthException>(() => new CustomerClient().CustomerV2Async("ann@example.com", "secret"));

            string ts = _request.Headers["CMSTIME"];
            const string salt = "YOUR_MOBILE_SALT";
            string payload = Sign("POST\nJson\nBase/Customer/Customerv2/\n" + Sign(_requestBody, salt) + "\n" + ts, salt);
            string key = Sign("cms1_request", Sign(ts.Substring(0, 8), "CMS1" + salt));
            string expected = string.Concat(Convert.FromBase64String(Sign("CMS" + ts + "\n" + payload, key)).Select(b => b.ToString("x2")));

            Assert.Matches(@"^\d{8}T\d{6}Z$", ts);
            Assert.Contains("\"UserName\":\"ann@example.com\"", _requestBody);
            Assert.Equal(expected, _request.Headers["CMSDATA"]);
        }

        [Fact]
        public async Task ForbiddenAnswersMapToLockedOrAuthExceptions()
        {
            Answer<CustomerTokenModel>(403, ErrorCodeType.AccountLocked, "Your account is locked for 30 minutes.");
            var locked = await Assert.ThrowsAsync<AccountLockedOutException>(() => new CustomerClient().CustomerV2Async("ann@example.com", "bad"));
            Assert.Equal("Your account is locked for 30 minutes.", locked.ErrorMessage);

            _status = 403;
            _body = JsonConvert.SerializeObject(new BaseResponse<CustomerTokenModel>());
            await Assert.ThrowsAsync<RestAuthException>(() => new CustomerClient().CustomerV2Async("ann@example.com", "bad"));
        }

        [Fact]
        public async Task OkAnswerWithAnErrorMessageRaisesConflict()
        {
            Answer<bool>(200, ErrorCodeType.DataValidation, "No account uses that email address.");

            var conflict = await Assert.ThrowsAsync<RestResourceConflict>(() => new CustomerClient().ResetPasswordAsync("nobody@example.com"));

            Assert.Equal("No account uses that email address.", conflict.FriendlyMessage.Trim());
        }

        public void Dispose() => _listener.Close();

        /// <summary>
        /// Keeps the client's response cache in memory.
        /// </summary>
        internal class MemoryFileHandler : Lanrovo.Mobile.Common.Interfaces.IFileHandler
        {
            private readonly Dictionary<string, string> _files = new Dictionary<string, string>();
            public bool FileExists(string folder, string filename) => _files.ContainsKey(folder + "/" + filename);
            public void WriteAllText(string folder, string filename, string content) => _files[folder + "/" + filename] = content;
            public void WriteAllBytes(string folder, string filename, byte[] content) => WriteAllText(folder, filename, Encoding.UTF8.GetString(content));
            public void AppendAllText(string folder, string filename, string content) => WriteAllText(folder, filename, ReadAllText(folder, filename) + content);
            public string ReadAllText(string folder, string filename) => _files.TryGetValue(folder + "/" + filename, out var text) ? text : "";
            public byte[] ReadAllBytes(string folder, string filename) => Encoding.UTF8.GetBytes(ReadAllText(folder, filename));
            public void DeleteFile(string folder, string filename) => _files.Remove(folder + "/" + filename);
            public string UrlToFilename(string url, string extension) => Uri.EscapeDataString(url) + extension;
            public bool DirectoryExists(string directory, bool createIfNotExists = false) => true;
            public void CreateDirectory(string directory) { }
            public string[] GetFileNames(string directory, string searchPattern) => new string[0];
            public string[] GetDirectoryNames(string directory, string searchPattern) => new string[0];
            public List<Lanrovo.Mobile.Common.Interfaces.FileInfo> GetFileInfo(string directory) => new List<Lanrovo.Mobile.Common.Interfaces.FileInfo>();
            public DateTime GetFileCreationDateTime(string folder, string filename) => DateTime.UtcNow;
        }
    }
}
