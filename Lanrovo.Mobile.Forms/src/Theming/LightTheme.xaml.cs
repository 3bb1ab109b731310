/*
 * Resource dictionary whose entries come from its paired XAML, loaded at construction.
 */
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Theming
{
    public partial class LightTheme : Xamarin.Forms.ResourceDictionary
    {
        public LightTheme()
        {
            InitializeComponent();
        }
    }
}
