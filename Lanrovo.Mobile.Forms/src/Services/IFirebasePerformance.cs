/*
 * Performance-tracing contract to increment named metrics and start traces; StartTrace returns an
 * untyped handle that can later be passed back to StopTrace.
 */
using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    public interface IFirebasePerformance {
        void IncrementMetric(string metricName, long incrementValue);
        object StartTrace(string name);

        void StopTrace(object instance);
        void StopTrace();
    }
}
