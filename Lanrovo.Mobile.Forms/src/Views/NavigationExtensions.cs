/*
 * Extension methods on INavigation that push a modal page wrapped in a styled navigation bar, push
 * a page and remove every page beneath it, and check whether a page is at the bottom of the stack.
 */
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
#pragma warning disable CA1416
namespace Lanrovo.Mobile.Forms.Views
{
    public static class NavigationExtensions
    {
        public static Task PushModalWithNavAsync(this INavigation navigation, ContentPage page, bool allowClose = true)
        {
            if (allowClose)
                page.AddModalClose();
            //For the rest of the page, we wrap it with a navigation bar and no title
            return navigation.PushModalAsync(new NavigationPage(page)
            {
                BarBackgroundColor = Color.White,
                BarTextColor = Color.FromHex("#BA111A")
            });
        }

        public static async Task PushAndClearAsync(this INavigation navigation, ContentPage page, bool addModalClose = false) 
        {
            if (addModalClose)
                page.AddModalClose();
            
            await navigation.PushAsync(page);
            
            // Copies all entries except the last (the page just pushed) with ToList before
            // removing them, since RemovePage changes the stack being read; a stack A,B,C plus
            // pushed D ends as D alone.
            foreach (var currentPage in navigation.NavigationStack.Take(navigation.NavigationStack.Count - 1).ToList())
                navigation.RemovePage(currentPage);
        }
        
        /// <summary>
        /// False when navigation is null or the stack is empty.
        /// </summary>
        public static bool IsRoot(this INavigation navigation, Page page) =>
            navigation != null && navigation.NavigationStack.FirstOrDefault() == page;
    }
}
