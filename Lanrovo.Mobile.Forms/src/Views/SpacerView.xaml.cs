/*
 * Code-behind for a compiled XAML view whose constructor only loads its markup-defined content.
 */
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpacerView
    {
        public SpacerView()
        {
            InitializeComponent();
        }
    }
}
