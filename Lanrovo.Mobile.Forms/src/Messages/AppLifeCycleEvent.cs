/*
 * Two app lifecycle moments as enum values: going to sleep and resuming.
 */
namespace Lanrovo.Mobile.Forms.Messages {
    public enum AppLifeCycleEvent {
        OnSleep,
        OnResume
    }
}
