/*
 * Declares a view typed by its prompt view model; constructing it builds the layout declared in
 * XAML.
 */
namespace Lanrovo.Mobile.Forms.Views
{
    public partial class DismissiblePushNotificationPromptView : TalvabexContentView<ViewModels.DismissiblePushNotificationPromptViewModel>
    {
        public DismissiblePushNotificationPromptView()
        {
            // Generated from the paired XAML file, this creates the declared child elements.
            this.InitializeComponent();
        }
    }
}
