using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views/DataTemplates/PrintTypeShowtimesItemTemplate.xaml")]
    public partial class PrintTypeShowtimesItemTemplate : ViewCell
    {
        /// <summary>
        /// Builds this cell from XAML, hosting one PrintTypeShowtimesItemView as its view.
        /// </summary>
        public PrintTypeShowtimesItemTemplate()
        {
            InitializeComponent();
        }
    }
}
