/*
 * Page code-behind whose generic base page takes TestSvgImagesViewModel as type argument.
 */
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TestSvgImagesPage : TalvabexContentPage<TestSvgImagesViewModel>
    {
        public TestSvgImagesPage()
        {
            // Builds the controls declared in the companion XAML.
            InitializeComponent();
        }
    }
}
