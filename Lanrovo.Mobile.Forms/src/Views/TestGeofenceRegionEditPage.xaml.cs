/*
 * Code-behind for an edit page tied to a geofence region view model; it passes the monitoring
 * switch's new state to the view model's toggle command.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestGeofenceRegionEditPage : TalvabexContentPage<ViewModels.TestGeofenceRegionViewModel>
    {
        public TestGeofenceRegionEditPage()
        {
            InitializeComponent();
        }

        void OnMonitoringToggled(System.Object sender, Xamarin.Forms.ToggledEventArgs e)
        {
            // e.Value is the switch's new state (true when switched on), sent as the command
            // parameter.
            ViewModel.ToggleMonitoringCommand.Execute(e.Value);
        }
    }
}
