// Part of the backend stand-in: the Base/Mobile/ routes (settings, messages, device registration, Home panels).
using System;
using System.Linq;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class BackendServer
    {
        private void AddMobileRoutes()
        {
            Get("Base/Mobile/Configuration/{platformId}", call => Reply.Ok(new ConfigSettings
            {
                Settings = Data.Settings.Select(s => new ConfigSetting { Name = s.Key, Value = Data.WithBase(s.Value) }).ToList()
            }));

            Get("Base/Mobile/GetGenericMessages", call => Reply.Ok(Data.GenericMessages));

            Post("Base/Mobile/RegisterMobileDevice", call =>
            {
                var registration = call.BodyAs<MobileRegistration>();
                Data.Registrations.RemoveAll(r => r.DeviceId == registration.DeviceId);
                Data.Registrations.Add(registration);
                return Reply.Ok(registration);
            });

            Post("Base/Mobile/UpdateMobileRegistrationUser/{deviceId}/{customerId}", call =>
                UpdateRegistration(call, r => r.CustomerId = call.Int("customerId") > 0 ? call.Int("customerId") : (int?)null));

            Post("Base/Mobile/UpdateMobileRegistrationLocation/{deviceId}/{lat}/{lon}", call => UpdateRegistration(call, r =>
            {
                r.Latitude = call["lat"] == "" ? (float?)null : call.Float("lat");
                r.Longitude = call["lon"] == "" ? (float?)null : call.Float("lon");
            }));

            Post("Base/Mobile/UpdateMobileRegistrationDeviceSettings/{deviceId}/{platformId}/{push}/{appVersion}", call => UpdateRegistration(call, r =>
            {
                r.PlatformId = call.Int("platformId");
                r.EnablePushNotifications = call.Bool("push");
                r.AppVersionNumber = call["appVersion"];
            }));
        }

        /// <summary>
        /// Changes the registration of the device the route names; an unknown device is an error.
        /// </summary>
        private Reply UpdateRegistration(Call call, Action<MobileRegistration> change)
        {
            var registration = Data.Registrations.FirstOrDefault(r => r.DeviceId == call["deviceId"]);
            if (registration == null)
                return Reply.Error("The device is not registered.");
            change(registration);
            return Reply.Ok(registration);
        }
    }
}
