/*
 * Defines a list cell whose views are declared in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieVRItemTemplate : ViewCell
    {
        public MovieVRItemTemplate()
        {
            // Builds the XAML-declared views; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
