/*
 * Code-behind for compiled XAML whose constructor calls InitializeComponent, so the markup-defined
 * content exists before first use.
 */
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpacerViewCell
    {
        public SpacerViewCell()
        {
            InitializeComponent();
        }
    }
}
