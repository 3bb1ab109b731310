/*
 * A Xamarin.Forms cell whose content is declared in its paired XAML file.
 */
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class ConfirmationShowtimeView : ViewCell
    {
        public ConfirmationShowtimeView()
        {
            // Loads the XAML-declared elements into the cell; without this call the cell has no
            // content.
            InitializeComponent();
        }
    }
}
