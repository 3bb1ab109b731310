using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Lanrovo.MobileApiServer;

namespace Lanrovo.Tests
{
    /// <summary>
    /// The app as a person runs it: the phone host in its own process, started as the README
    /// says, against a backend stand-in running in this test. Each command returns the screen.
    /// </summary>
    public sealed class PhoneSession : IAsyncDisposable
    {
        private readonly Process _process;
        private readonly bool _ownsDataFolder;
        private readonly bool _ownsBackend;

        public BackendServer Backend { get; }
        public string DataFolder { get; }
        public string Screen { get; private set; }

        private PhoneSession(BackendServer backend, bool ownsBackend, string dataFolder, bool ownsDataFolder, string serviceUrl, string link)
        {
            Backend = backend;
            _ownsBackend = ownsBackend;
            DataFolder = dataFolder;
            _ownsDataFolder = ownsDataFolder;
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Lanrovo.Host.dll") + (link != null ? " " + link : ""))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            start.Environment["LANROVO_SERVICE_URL"] = serviceUrl;
            start.Environment["XDG_DATA_HOME"] = dataFolder;
            _process = Process.Start(start);
            _process.ErrorDataReceived += (sender, e) => { };
            _process.BeginErrorReadLine();
        }

        /// <summary>
        /// Starts the app on a phone with the given data folder (a new, empty one by default)
        /// against the backend (a new one by default) or the given address, opened with the given link.
        /// </summary>
        public static async Task<PhoneSession> Start(BackendServer backend = null, string dataFolder = null, string serviceUrl = null, string link = null)
        {
            var ownsBackend = backend == null && serviceUrl == null;
            if (ownsBackend)
                backend = await BackendServer.StartAsync();
            var owns = dataFolder == null;
            dataFolder ??= Directory.CreateTempSubdirectory("lanrovo-phone-").FullName;
            var session = new PhoneSession(backend, ownsBackend, dataFolder, owns, serviceUrl ?? backend.Url, link);
            session.Screen = await session.ReadScreen();
            return session;
        }

        public async Task<string> SignIn(string email, string password)
        {
            await Send($"type Email {email}");
            await Send($"type Password {password}");
            return await Send("tap Sign In");
        }

        public async Task<string> Send(string command)
        {
            await _process.StandardInput.WriteLineAsync(command);
            Screen = await ReadScreen();
            return Screen;
        }

        private async Task<string> ReadScreen()
        {
            var screen = new StringBuilder();
            var read = Task.Run(async () =>
            {
                string line;
                while ((line = await _process.StandardOutput.ReadLineAsync()) != null && line != Host.Program.EndOfScreen)
                    screen.AppendLine(line);
            });
            if (await Task.WhenAny(read, Task.Delay(TimeSpan.FromSeconds(60))) != read)
                throw new TimeoutException("The phone printed no screen:\n" + screen);
            return screen.ToString();
        }

        public async ValueTask DisposeAsync()
        {
            try
            {
                await _process.StandardInput.WriteLineAsync("quit");
                if (!_process.WaitForExit(10000))
                    _process.Kill(true);
            }
            catch (Exception)
            {
                _process.Kill(true);
            }
            if (_ownsDataFolder)
                Directory.Delete(DataFolder, true);
            if (_ownsBackend)
                await Backend.DisposeAsync();
        }
    }
}
