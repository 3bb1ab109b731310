/*
 * Code-behind for a compiled XAML page that hands a switch's new on/off state to the view model's
 * trace-files command.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutAppPage : TalvabexContentPage<AboutAppViewModel>
    {
         #region  CONSTRUCTOR

        public AboutAppPage()
        {
            InitializeComponent();
        }

        #endregion

        private void OnToggled(object sender, ToggledEventArgs e)
        {
            // e.Value is the switch's state after the toggle, passed as the command parameter.
            ViewModel.ToggleTraceFilesCommand.Execute(e.Value);
        }
    }
}
