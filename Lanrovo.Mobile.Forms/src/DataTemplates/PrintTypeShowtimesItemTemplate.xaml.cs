/*
 * Code-behind for a ViewCell whose XAML is compiled at build time and loaded by its constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrintTypeShowtimesItemTemplate : ViewCell
    {
        public PrintTypeShowtimesItemTemplate()
        {
            InitializeComponent();
        }
    }
}
