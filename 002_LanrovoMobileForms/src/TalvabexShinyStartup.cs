using System.Net.Http;
using Shiny;
using Shiny.Infrastructure;
using Shiny.Locations;
using Shiny.Notifications;
using Xamarin.Essentials;
using Lanrovo.Framework;
using Lanrovo.Mobile.Forms.Services.Iterable;
using Lanrovo.Mobile.Forms.Services;

namespace Lanrovo.Mobile.Forms
{
    /// <summary>
    /// Adds no registrations of its own; all setup comes from the ShinyStartup base class.
    /// </summary>
    public class TalvabexShinyStartup : ShinyStartup
    {
        public TalvabexShinyStartup() : base()
        {
        }
    }
}
