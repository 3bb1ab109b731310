namespace Lanrovo.Mobile.Common
{
    /// <summary>
    /// Writes the app's trace lines; each platform supplies its own writer.
    /// </summary>
    public interface ITalvabexTracer
    {
        void TraceDebug(string tag, string message);
        void TraceInfo(string tag, string message);
        void TraceWarn(string tag, string message);
        void TraceError(string tag, string message);
    }
}
