using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConcessionsConfirmationDetailPage : TalvabexContentPage<ConcessionsConfirmationDetailViewModel>
    {
        public ConcessionsConfirmationDetailPage()
        {
            InitializeComponent();
        }
    }
}
