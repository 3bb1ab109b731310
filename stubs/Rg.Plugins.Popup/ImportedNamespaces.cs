// Stand-in for the Rg.Plugins.Popup package (not served here): namespaces the app imports but takes nothing from.
namespace Rg.Plugins.Popup.Extensions
{
    // Makes the namespace Rg.Plugins.Popup.Extensions exist.
    static class NamespaceMarker
    {
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    // Makes the namespace Rg.Plugins.Popup.Contracts exist.
    static class NamespaceMarker
    {
    }
}
