/*
 * Code-behind for a compiled XAML view typed to PushNotificationPromptViewModel through
 * TalvabexContentView, adding no logic beyond construction.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PushNotificationPromptTemplate : TalvabexContentView<PushNotificationPromptViewModel>
    {
        public PushNotificationPromptTemplate()
        {
            // Builds the controls declared in the paired XAML, so the view has no content without
            // this call.
            InitializeComponent();
        }
    }
}
