/*
 * Code-behind for a Grid item view whose layout is declared in XAML and compiled ahead of time.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrintTypeShowtimesItemView : Grid
    {
        public PrintTypeShowtimesItemView()
        {
            // Builds the XAML-declared children; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
