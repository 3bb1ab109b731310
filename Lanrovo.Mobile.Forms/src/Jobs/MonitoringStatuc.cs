/*
 * Four monitoring states, started, active, stopped and waiting, with STARTED at value 0.
 */
namespace Lanrovo.Mobile.Forms.Jobs {
    public enum MonitoringStatuc {
        STARTED,
        ACTIVE,
        STOPPED,
        WAITING
    }
}
