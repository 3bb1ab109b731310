// Part of the phone stand-in: counts the app's HTTP requests in flight, from the runtime's own
// diagnostics, so the screen is printed only once the answers are in.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Lanrovo.Host
{
    internal sealed class NetworkActivity : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        private int _inFlight;

        public int InFlight => _inFlight;

        public NetworkActivity()
        {
            DiagnosticListener.AllListeners.Subscribe(this);
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this, name => name.StartsWith("System.Net.Http.HttpRequestOut"));
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                Interlocked.Increment(ref _inFlight);
            else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                Interlocked.Decrement(ref _inFlight);
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }
}
