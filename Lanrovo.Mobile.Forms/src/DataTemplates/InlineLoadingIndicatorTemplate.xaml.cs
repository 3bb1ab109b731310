/*
 * An ActivityIndicator whose appearance comes entirely from its compiled XAML, loaded by
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InlineLoadingIndicatorTemplate : ActivityIndicator
    {
        public InlineLoadingIndicatorTemplate()
        {
            InitializeComponent();
        }
    }
}
