/*
 * Shows the view model's selected file name and contents in two labels, copying them each time the
 * page appears.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestTextFileViewerPage : TalvabexContentPage<TestTextFileViewerViewModel>
    {
        public TestTextFileViewerPage()
        {
            this.InitializeComponent();
            HideOmniSearch = true;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // These are plain assignments rather than bindings, so later view model changes show
            // only when the page appears again.
            this.SelectedFileNameLabel.Text = ViewModel.SelectedFileName;
            this.SelectedFileContentsLabel.Text = ViewModel.SelectedFileContents;
        }
    }
}
