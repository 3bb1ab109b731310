using System.Net.Http;
using Autofac;
using Microsoft.Extensions.DependencyInjection;
using Shiny;
using Shiny.Infrastructure;
using Shiny.Jobs;
using Shiny.Locations;
using Shiny.Notifications;
using Xamarin.Essentials;
using Lanrovo.Framework;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Mobile.Forms.Constants;
using Lanrovo.Mobile.Forms.Jobs;
using Lanrovo.Mobile.Forms.Services.Iterable;
using Lanrovo.Mobile.Forms.Services;

namespace Lanrovo.Mobile.Forms
{
    /// <summary>
    /// Registers the geofence delegate and the Movie-Showtime job. The app's services they need
    /// come from the app's container when Shiny resolves them, so both share the app's instances.
    /// </summary>
    public class TalvabexShinyStartup : ShinyStartup
    {
        public TalvabexShinyStartup() : base()
        {
        }

        public override void ConfigureServices(IServiceCollection services)
        {
            services.AddTransient(_ => App.Current.Container.Resolve<IIterable>());
            services.AddTransient(_ => App.Current.Container.Resolve<IDataService>());
            services.AddTransient(_ => App.Current.Container.Resolve<IFileHandler>());
            services.AddTransient(_ => App.Current.Container.Resolve<ITalvabexTracer>());
            services.UseGeofencing<TalvabexGeofenceDelegate>();
            services.RegisterJob(new JobInfo(typeof(MovieShowtimeJob), BackgroundJobConstants.MovieShowtimeJobName));
        }
    }
}
