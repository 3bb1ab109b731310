/*
 * Page code-behind that passes DefaultPaymentsViewModel to its generic base and loads its XAML
 * layout.
 */
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class DefaultPaymentsPage : TalvabexContentPage<DefaultPaymentsViewModel>
    {
        public DefaultPaymentsPage()
        {
            InitializeComponent();
        }
    }
}
