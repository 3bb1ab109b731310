// Stand-in for the Xamarin.CommunityToolkit package (not served here): namespaces the app imports but takes nothing from.
namespace Xamarin.CommunityToolkit.Extensions
{
    // Makes the namespace Xamarin.CommunityToolkit.Extensions exist.
    static class NamespaceMarker
    {
    }
}

namespace Xamarin.CommunityToolkit.ObjectModel
{
    // Makes the namespace Xamarin.CommunityToolkit.ObjectModel exist. No file that imports it
    // uses ObservableRangeCollection, so that class is not here.
    static class NamespaceMarker
    {
    }
}

namespace Xamarin.CommunityToolkit.UI.Views.Options
{
    // Makes the namespace Xamarin.CommunityToolkit.UI.Views.Options exist.
    static class NamespaceMarker
    {
    }
}
