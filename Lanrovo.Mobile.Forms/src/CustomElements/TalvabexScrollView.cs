using System.Linq;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// Talvabex ScrollView, derived from the Xamarin.Forms.ScrollView so that we can eventual use platform specific handling
    /// </summary>
    public class TalvabexScrollView : Xamarin.Forms.ScrollView
    {
        /// <summary>
        /// Parameterless so XAML can create it; adds no behaviour over ScrollView.
        /// </summary>
        public TalvabexScrollView() { }
    }
}
