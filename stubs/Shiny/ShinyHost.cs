// Stand-in for Shiny's ShinyStartup and ShinyHost (not served here): a Microsoft.Extensions.DependencyInjection container with in-memory managers.
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using Shiny.Jobs;
using Shiny.Locations;
using Shiny.Notifications;

namespace Shiny
{
    public abstract class ShinyStartup
    {
        // The app adds its own services here (virtual: the app's startup need not override it).
        public virtual void ConfigureServices(IServiceCollection services)
        {
        }
    }

    public static class ShinyHost
    {
        static IServiceProvider provider;

        // Called by the host at start. The in-memory managers come first, so the startup may replace them.
        public static void Init(ShinyStartup startup)
        {
            var services = new ServiceCollection();
            services.AddSingleton<IGeofenceManager, InMemoryGeofenceManager>();
            services.AddSingleton<IJobManager, InMemoryJobManager>();
            services.AddSingleton<INotificationManager, InMemoryNotificationManager>();
            startup?.ConfigureServices(services);
            provider = services.BuildServiceProvider();
        }

        // Null when nothing is registered for T, as in Shiny. Without Init, only the in-memory managers exist.
        public static T Resolve<T>()
        {
            if (provider == null)
                Init(null);
            return provider.GetService<T>();
        }
    }

    public enum AccessState
    {
        Unknown,
        Denied,
        Available
    }

    public static class StoreExtensions
    {
        public static bool IsNullOrDefault<T>(this T obj) => EqualityComparer<T>.Default.Equals(obj, default(T));
    }

    public readonly struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public override string ToString() => $"{Latitude}, {Longitude}";
    }

    public readonly struct Distance
    {
        Distance(double meters) => TotalMeters = meters;

        public double TotalMeters { get; }

        public static Distance FromMeters(double meters) => new Distance(meters);

        public override string ToString() => $"{TotalMeters} m";
    }
}

namespace Shiny.Infrastructure
{
    // Imported by the app's startup but nothing in it is used; this type only makes the namespace exist.
    static class NamespaceMarker
    {
    }
}
