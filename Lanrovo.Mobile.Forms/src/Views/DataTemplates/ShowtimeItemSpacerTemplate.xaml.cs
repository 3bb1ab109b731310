/*
 * Code-behind for a XAML-defined BoxView; the constructor only loads its markup.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views.DataTemplates
{
    public partial class ShowtimeItemSpacerTemplate : BoxView
    {
        public ShowtimeItemSpacerTemplate()
        {
            InitializeComponent();
        }
    }
}
