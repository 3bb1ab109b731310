/*
 * Compiled XAML content view tied by type to UpsellSIATViewModel through its generic base class.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpsellSIATView : TalvabexContentView<UpsellSIATViewModel>
    {
        public UpsellSIATView()
        {
            // Builds the element tree defined in the XAML markup.
            InitializeComponent();
        }
    }
}
