/*
 * Connectivity mode flag: Online, value 0 and the default, or Offline.
 */
namespace Lanrovo.Mobile.Forms {
    public enum MobileAppMode {
        Online,
        Offline
    }
}
