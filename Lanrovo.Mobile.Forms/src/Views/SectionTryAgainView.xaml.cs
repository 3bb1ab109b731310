/*
 * Frame subclass whose content comes from its companion XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SectionTryAgainView : Frame
    {
        public SectionTryAgainView()
        {
            // Builds the XAML-declared children; named elements stay unset until this call runs.
            InitializeComponent();
        }
    }
}
