/*
 * Wraps Xamarin.Essentials permission and geolocation calls for the app's location features. The
 * request methods prompt for when-in-use access and, at the second level, for always access as
 * well. GetDeviceLocation checks and, if needed, requests permission, then asks for a
 * lowest-accuracy fix. It catches every exception, logs it through MobileApp and shows an alert on
 * the current main page, so callers only ever see a location or null. The static helpers check
 * permission status or probe the location service without prompting.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Services;
using Rg.Plugins.Popup.Services;
using Autofac;
using Xamarin.Essentials;
using Application = Xamarin.Forms.Application;

namespace Lanrovo.Mobile.Forms.Utilities
{
    public class LocationServices
    {
        private readonly ILifetimeScope _scope;
        /// <summary>
        /// The threshold that IsAndroid12OrAbove compares the device version against.
        /// </summary>
        private readonly Version _androidVersion12 = new Version("12.0");

        public LocationServices(ILifetimeScope scope)
        {
            _scope = scope;
        }

        /// <summary>
        /// Always access is requested only after when-in-use is granted; a refusal at either step
        /// returns false immediately.
        /// </summary>
        public async Task<bool> RequestSecondLevelGeoLocationPermissions()
        {
            if (await Permissions.RequestAsync<Permissions.LocationWhenInUse>() != PermissionStatus.Granted)
            {
                return false;
            };
            
            if (await Permissions.RequestAsync<Permissions.LocationAlways>() != PermissionStatus.Granted)
            {
                return false;
            };

            return true;
        }

        public async Task<bool> RequestFirstLevelGeoLocationPermissions()
        {
            if (await Permissions.RequestAsync<Permissions.LocationWhenInUse>() != PermissionStatus.Granted)
            {
                return false;
            };

            return true;
        }

        /// <summary>
        /// Checks the current status without prompting the user.
        /// </summary>
        public async Task<bool> IsAllowLocationAllTimeEnabled()
        {
            return await Permissions.CheckStatusAsync<Permissions.LocationAlways>() == PermissionStatus.Granted;
        }

        /// <summary>
        /// Returns null if the permission request is refused or any exception is caught; exceptions
        /// are never rethrown to the caller.
        /// </summary>
        public async Task<Location> GetDeviceLocation()
        {
            Location location = null;

            try
            {
                PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();

                // If permission is unknown, or denied on Android, request it
                if (status == PermissionStatus.Unknown || (status == PermissionStatus.Denied && DeviceInfo.Platform == DevicePlatform.Android))
                {
               
                    // The request happens only for an Unknown status, or a Denied status on
                    // Android; if it is granted, execution falls through to fetch the location.
                    if (await Permissions.RequestAsync<Permissions.LocationWhenInUse>() != PermissionStatus.Granted)
                    {
                        return location;
                    }
                }

                // On iOS a denied permission can only be changed in the settings
                if (status == PermissionStatus.Denied && DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    // Thrown on purpose so that the FeatureNotEnabledException handler below logs
                    // it and offers to open the settings.
                    throw new FeatureNotEnabledException();
                }

                location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Lowest));
            }
            catch (FeatureNotSupportedException featureNotSupportedException)
            {
                MobileApp.Instance.LogException(featureNotSupportedException);
                await HandleNotSupportedOnDevice();
            }
            catch (FeatureNotEnabledException featureNotEnabledException)
            {
                MobileApp.Instance.LogException(featureNotEnabledException);
                await HandlePermissionsNotEnabledOnDevice();
            }
            catch (PermissionException permissionException)
            {
                MobileApp.Instance.LogException(permissionException);
                await HandlePermissionsNotEnabledOnDevice();
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                await HandleNotSupportedOnDevice();
            }

            return location;
        }

        /// <summary>
        /// Shows a one-button alert and does not return a location.
        /// </summary>
        private async Task HandleNotSupportedOnDevice()
        {
            await Application.Current.MainPage.DisplayAlert(string.Empty, "We were unable to determine your location. Please search by ZIP code.", "Ok");


        }

        /// <summary>
        /// DisplayAlert returns true only when "Update Settings" is tapped, and then the app's
        /// settings page is opened.
        /// </summary>
        private async Task HandlePermissionsNotEnabledOnDevice()
        {
                if (await Application.Current.MainPage.DisplayAlert(string.Empty, "Access to your location is currently disabled. Please update your settings, and turn on Location Services.", "Update Settings", "Cancel" ))
                {
                    AppInfo.ShowSettingsUI();
                }
        }

        /// <summary>
        /// Probes the service by reading the last known location and ignores the value. Any of the
        /// three specific location exceptions gives false, while a successful call or any other
        /// exception gives true.
        /// </summary>
        public static async Task<bool> HasLocationServices()
        {
            bool success = false;
            try
            {
                await Geolocation.GetLastKnownLocationAsync();
                success = true;
            }
            catch (FeatureNotSupportedException featureNotSupportedException)
            {
                MobileApp.Instance.LogException(featureNotSupportedException);
                success = false;
            }
            catch (FeatureNotEnabledException featureNotEnabledException)
            {
                MobileApp.Instance.LogException(featureNotEnabledException);
                success = false;
            }
            catch (PermissionException permissionException)
            {
                MobileApp.Instance.LogException(permissionException);
                success = false;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Both static checks read the status only and never prompt.
        /// </summary>
        public static async Task<bool> HasBackgroundLocationPermission()
        {
            return await Permissions.CheckStatusAsync<Permissions.LocationAlways>() == PermissionStatus.Granted;  
        }

        public static async Task<bool> HasForegroundLocationPermission()
        {

            return await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>() == PermissionStatus.Granted;
        }

        /// <summary>
        /// True only on Android 12.0 or later.
        /// </summary>
        private bool IsAndroid12OrAbove()
        {
            return DeviceInfo.Platform == DevicePlatform.Android && DeviceInfo.Version >= _androidVersion12;
        }
    }
} 
