/*
 * A XAML-compiled list cell whose layout comes entirely from its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeViewPromoAdTemplate : ViewCell
    {
        public HomeViewPromoAdTemplate()
        {
            InitializeComponent();
        }
    }
}
