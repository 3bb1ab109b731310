/*
 * Derives from the Xamarin.Forms Button and adds no behaviour of its own.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    public class CustomButton : Button
    {
        public CustomButton()
        {
        }
    }
}
