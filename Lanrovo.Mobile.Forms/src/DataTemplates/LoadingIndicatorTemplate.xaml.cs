/*
 * A ViewCell whose content is defined in compiled XAML; the constructor only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingIndicatorTemplate : ViewCell
    {
        public LoadingIndicatorTemplate()
        {
            InitializeComponent();
        }
    }
}
