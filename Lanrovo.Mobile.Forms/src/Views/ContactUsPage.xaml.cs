using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsPage : TalvabexContentPage<ContactUsViewModel>
    {
        public ContactUsPage()
		{
            // Builds the compiled XAML labels and buttons, which bind to ContactUsViewModel
            // members.
            InitializeComponent();
        }
    }
}
