/*
 * Gives a modally shown content page a lone Close toolbar button instead of a back button.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public static class ContentPageExtensions
    {
        public static void AddModalClose(this ContentPage page)
        {
            NavigationPage.SetHasBackButton(page, false);
            // Clearing first leaves Close as the only toolbar item.
            page.ToolbarItems.Clear();

            page.ToolbarItems.Add(new ToolbarItem("Close", "ic_modal_close", () =>
            {
                page.Navigation.PopModalAsync();
            }, ToolbarItemOrder.Primary));
        }
    }
}
