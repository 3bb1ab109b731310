/*
 * Code-behind whose constructor loads the page's XAML-defined content.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class AppTrackingTransparencyPage
    {
        public AppTrackingTransparencyPage()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
    }
}
