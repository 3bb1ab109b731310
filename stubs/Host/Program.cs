// Stand-in for the phone: starts the app as its Android head would and lets a person use it from a
// terminal. Commands come from standard input, one a line: tap TEXT, hold TEXT, type FIELD TEXT, back,
// answer TEXT, show, quit, and what happens to the phone: open URL, sleep, resume, push JSON,
// notification, jobs (the background jobs run), enter ID and exit ID (a monitored geofence crossed).
// A link given as the first argument opens the app at it. The backend is LANROVO_SERVICE_URL, or the
// backend stand-in started here.
using System;
using System.Globalization;
using System.Threading.Tasks;
using Lanrovo.MobileApiServer;

namespace Lanrovo.Host
{
    public static class Program
    {
        /// <summary>
        /// Printed after each screen, so a script reading the output knows the screen is complete.
        /// </summary>
        public const string EndOfScreen = "----";

        public static async Task Main(string[] args)
        {
            // The phone's locale: a phone in the US.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            BackendServer server = null;
            var serviceUrl = Environment.GetEnvironmentVariable("LANROVO_SERVICE_URL");
            if (string.IsNullOrEmpty(serviceUrl))
            {
                server = await BackendServer.StartAsync();
                serviceUrl = server.Url;
                // The app's own site is this address too, so links into the app start with it.
                Console.WriteLine($"[Backend] {serviceUrl}");
            }

            var phone = await Phone.Start(serviceUrl, args.Length > 0 ? args[0] : null);
            Console.Write(await phone.Show());
            Console.WriteLine(EndOfScreen);

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length == 0)
                    continue;
                Console.Write(await phone.Run(line));
                Console.WriteLine(EndOfScreen);
            }

            if (server != null)
                await server.DisposeAsync();
        }
    }
}
