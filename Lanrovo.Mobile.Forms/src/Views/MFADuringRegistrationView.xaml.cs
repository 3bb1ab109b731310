/*
 * Declares a XAML-compiled page whose generic base ties it to MFADuringRegistrationViewModel; its
 * constructor only builds the markup.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Svg.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MFADuringRegistrationView : TalvabexEntryPage<MFADuringRegistrationViewModel>
    {
        public MFADuringRegistrationView()
        {
            // Builds the controls declared in the paired XAML.
            InitializeComponent();
        }
    }
}
