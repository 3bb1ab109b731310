/*
 * Provides two commands for a location search screen: one opens the device's settings page, the
 * other asks Xamarin.Essentials Geolocation for a medium-accuracy fix and passes the latitude and
 * longitude to MobileApp.Instance.SetGpsLocation. Each failure of the location request is logged
 * first and then shown as an alert. A disabled-location failure gets an alert with an "Update
 * Settings" button, and that button reuses the settings handler.
 */
using System.Windows.Input;
using Autofac;
using System;
using Xamarin.Essentials;
using Lanrovo.Mobile;
using System.Threading.Tasks;
using Location = Xamarin.Essentials.Location;

namespace Lanrovo.Mobile.Forms.ViewModels;

public class LocateSearchViewModel : TalvabexViewModel
{
    public LocateSearchViewModel(ILifetimeScope scope) : base(scope)
    {
        OpenSettingsCommand = SetupCommand(OpenSettingsHandler, false, CommandCoordinatorScope.ViewModel);
        RequestLocationCommand = SetupAsyncCommand(RequestLocationHandler, true, false, CommandCoordinatorScope.ViewModel);
    }

    public ICommand OpenSettingsCommand { get; protected set; }

    /// <summary>
    /// This handler is also called directly from HandlePermissionsNotEnabledOnDevice, not only
    /// through OpenSettingsCommand.
    /// </summary>
    private void OpenSettingsHandler()
    {
        try
        {
            IsBusy = true;
            AppInfo.ShowSettingsUI();
        }
        catch (Exception ex)
        {
            HandleException(ex, "Can't open settings", false, HandleExceptionType.ShowAlert);
        }
        finally
        {
            // Resetting in finally clears the busy flag even when ShowSettingsUI throws.
            IsBusy = false;
        }
    }

    public ICommand RequestLocationCommand { get; protected set; }

    private async Task RequestLocationHandler()
    {
        try
        {
            Location location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));
            // A null fix leaves the stored GPS location unchanged and shows no alert.
            if (location != null)
            {
                // Latitude and longitude are doubles here, and the casts narrow them to float
                // precision.
                MobileApp.Instance.SetGpsLocation((float)location.Latitude, (float)location.Longitude);
            }
        }
        catch (FeatureNotSupportedException notSupportedException)
        {
            MobileApp.Instance.LogException(notSupportedException);
            await HandleNotSupportedOnDevice();
        }
        catch (FeatureNotEnabledException notEnabledException)
        {
            MobileApp.Instance.LogException(notEnabledException);
            await HandlePermissionsNotEnabledOnDevice();
        }
        catch (PermissionException permissionException)
        {
            MobileApp.Instance.LogException(permissionException);
            // A denied permission gets the generic ZIP-code alert; only FeatureNotEnabledException
            // offers the settings prompt.
            await HandleNotSupportedOnDevice();
        }
        catch (Exception ex)
        {
            MobileApp.Instance.LogException(ex);
            await HandleNotSupportedOnDevice();
        }
    }

    private async Task HandleNotSupportedOnDevice()
    {
        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(string.Empty, "We were unable to determine your location. Please search by ZIP code.", "Ok");
    }

    private async Task HandlePermissionsNotEnabledOnDevice()
    {
        // DisplayAlert returns true only when "Update Settings" is tapped.
        if (await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(string.Empty, "Access to your location is currently disabled. Please update your settings, and turn on Location Services.", "Update Settings", "Cancel"))
        {
            OpenSettingsHandler();
        }
    }
}
