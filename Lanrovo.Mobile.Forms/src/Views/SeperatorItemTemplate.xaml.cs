/*
 * ViewCell subclass whose constructor only loads the cell's XAML markup.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SeperatorItemTemplate : ViewCell
    {
        public SeperatorItemTemplate()
        {
            InitializeComponent();
        }
    }
}
