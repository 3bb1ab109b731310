/*
 * BoxView subclass whose constructor loads its XAML markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SeparatorLine : BoxView
    {
        public SeparatorLine()
        {
            InitializeComponent();
        }
    }
}
