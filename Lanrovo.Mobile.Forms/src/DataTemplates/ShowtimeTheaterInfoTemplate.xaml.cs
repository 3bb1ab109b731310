/*
 * Code-behind for a Grid template that loads its XAML content and, when the map element is tapped,
 * asks its bound view model to open an external map at the theater's name and coordinates, with
 * errors passed back to the view model as an alert.
 */
#pragma warning disable XFA004 // This class shows up as red in the view (in Visual Studio > v16.2.2).  The references still work.  This is an intentional Xamarin bug.  (see this issue: https://github.com/xamarin/Xamarin.Forms/issues/8633)
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using FFImageLoading.Svg.Forms;
using System;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public partial class ShowtimeTheaterInfoTemplate : Grid
    {
        public ShowtimeTheaterInfoTemplate()
        {
            InitializeComponent();
        }

        #region Gesture Recognizer Event Handlers
        private async void Map_Tapped(object sender, EventArgs e)
        {
            // The binding context is read when the tap happens. The cast runs before the try
            // block, so only errors from opening the map reach the catch below.
            ShowtimeTheaterInfoViewModel vm = (ShowtimeTheaterInfoViewModel)BindingContext;
            try
            {
                await vm.OpenExternalMap(vm.Theater.Name, vm.Theater.Latitude, vm.Theater.Longitude);
            }
            catch (Exception ex)
            {
                // The handler is async void, so this catch is where a failed map launch is handed
                // to the view model for display.
                vm.HandleException(ex, "Error Launching Map", true, TalvabexViewModel.HandleExceptionType.ShowAlert);
            }
        }
        #endregion
    }
}
#pragma warning restore XFA004
