/*
 * Code-behind for a XAML-compiled view whose constructor builds the elements declared in its
 * markup.
 */
using Lanrovo.Mobile.Forms.CustomElements;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnnouncementItemTemplate
    {
        public AnnouncementItemTemplate()
        {
            // Without this call, none of the XAML-declared elements are created.
            InitializeComponent();
        }
    }
}
