/*
 * Code-behind for a Grid whose child layout comes from its paired XAML, built when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public partial class PrintTypeItemTextTemplate : Grid
    {
        public PrintTypeItemTextTemplate()
        {
            InitializeComponent();
        }
    }
}
