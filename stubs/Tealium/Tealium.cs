// Stand-in for the Tealium Xamarin SDK (not served here): dispatches are printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tealium
{
    public enum Environment
    {
        Prod,
        QA,
        Dev
    }

    public enum Expiry
    {
        BeforeRestart,
        ONE_DAY
    }

    public abstract class TealiumDispatch
    {
        protected TealiumDispatch(string name, IDictionary<string, object> dataLayer)
        {
            Name = name;
            DataLayer = dataLayer ?? new Dictionary<string, object>();
        }

        public string Name { get; }

        public IDictionary<string, object> DataLayer { get; }
    }

    public class TealiumView : TealiumDispatch
    {
        public TealiumView(string viewName, IDictionary<string, object> dataLayer = null) : base(viewName, dataLayer)
        {
        }
    }

    public class TealiumEvent : TealiumDispatch
    {
        public TealiumEvent(string eventName, IDictionary<string, object> dataLayer = null) : base(eventName, dataLayer)
        {
        }
    }

    public interface ITealium
    {
        void Track(TealiumDispatch dispatch);

        void AddToDataLayer(IDictionary<string, object> data, Expiry expiry);

        void RemoveFromDataLayer(ICollection<string> keys);
    }

    // The instance the app's TealiumConfiguration hands out: keeps the data layer in memory and prints every dispatch.
    public class InMemoryTealium : ITealium
    {
        readonly object gate = new object();

        public Dictionary<string, object> DataLayer { get; } = new Dictionary<string, object>();

        public void Track(TealiumDispatch dispatch)
        {
            string kind = dispatch is TealiumView ? "view" : "event";
            string values = string.Join(", ", dispatch.DataLayer.Select(p => $"{p.Key}={(p.Value is System.Collections.IEnumerable list && p.Value is not string ? $"[{string.Join(", ", list.Cast<object>())}]" : p.Value)}"));
            Console.WriteLine($"[Tealium] {kind} {dispatch.Name} {{{values}}}");
        }

        public void AddToDataLayer(IDictionary<string, object> data, Expiry expiry)
        {
            lock (gate)
                foreach (var pair in data)
                    DataLayer[pair.Key] = pair.Value;
        }

        public void RemoveFromDataLayer(ICollection<string> keys)
        {
            lock (gate)
                foreach (string key in keys)
                    DataLayer.Remove(key);
        }
    }
}

// Namespaces the app imports without using anything from them; each internal type only makes its namespace exist.
namespace Tealium.Common
{
    // Imported by Views/EditDefaultPaymentPage.xaml.cs.
    static class NamespaceMarker
    {
    }
}

namespace Tealium.Common.ViewModels
{
    // Imported by Services/Teal/TealiumService.cs.
    static class NamespaceMarker
    {
    }
}

namespace Tealium.Barcelona.Common.Models
{
    // Imported by Views/MovieRewardsHistoryPointsTabView.xaml.cs.
    static class NamespaceMarker
    {
    }
}
