// Stand-in for Microsoft.AppCenter and Microsoft.AppCenter.Analytics (not served here): print what would be tracked.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void SetUserId(string userId) => Console.WriteLine($"[AppCenter] user {userId}");
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            string values = properties == null ? string.Empty : " {" + string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}")) + "}";
            Console.WriteLine($"[AppCenter] event {name}{values}");
        }
    }
}
