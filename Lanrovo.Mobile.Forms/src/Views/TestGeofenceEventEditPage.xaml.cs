/*
 * Page whose switch hands its toggled state to the view model's monitoring command.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TestGeofenceEventEditPage : TalvabexContentPage<TestGeofenceEventViewModel>
    {
        public TestGeofenceEventEditPage()
        {
            InitializeComponent();
        }

        void OnMonitoringToggled(object sender, ToggledEventArgs e)
        {
            // e.Value is the switch's new state, true when switched on.
            ViewModel.ToggleMonitoringCommand.Execute(e.Value);
        }

    }
}
