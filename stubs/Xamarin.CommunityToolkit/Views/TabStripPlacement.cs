// Stand-in for the Xamarin.CommunityToolkit package (not served here): where TabView puts its headers.
namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum TabStripPlacement
    {
        Top
    }
}
