/*
 * Builds a XAML-defined view whose root stack layout renders each bound item through a template
 * created in code.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SIATPartialRefundDetailsView : TalvabexContentView
    {
        public SIATPartialRefundDetailsView()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which sets Content; the cast throws unless the XAML
            // root is a StackLayout, and the factory runs once per item view.
            BindableLayout.SetItemTemplate((StackLayout)Content, new DataTemplate(LoadRefundDetailsTemplate));
        }
    }
}
