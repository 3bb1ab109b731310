/*
 * Fills the Tealium SDK's shared data layer with member, customer and selected-theater values, and
 * sends page views and custom events through the SDK's default instance. InitializeDataLayer first
 * removes earlier customer and theater keys and then re-adds them from the current account and
 * theater. After that it caches the page table from TealiumPageConfiguration. Page views are
 * resolved against that table by view model type name or by page name. Each becomes page_type and
 * page_name plus any caller extras, and is queued to the main thread to be sent. Calls into the
 * SDK sit inside try blocks that log exceptions rather than throw them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tealium;
using Tealium.Common.ViewModels;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms.Services.Teal
{
    /// <summary>
    /// All state is static, so the cached page table and the initialized flag are shared by every
    /// caller in the process.
    /// </summary>
    public static class TealiumService
    {
        /// <summary>
        /// Filled with the first GetPagesToTrack result and then reused. Entries last for the life
        /// of the process; each view sends its own attributes, not the entry's.
        /// </summary>
        private static List<Models.Teal.TealiumPageEvent> _tealiumKeyValuePairLookup;

        /// <summary>
        /// Set to false at the start of each initialization and to true only at its end. It
        /// therefore stays false when the SDK is disabled or a step throws. When DefaultInstance is
        /// null it is left unchanged.
        /// </summary>
        public static bool TealiumDataLayerInitialized = false;

        /// <summary>
        /// The expiry applies to the member and customer values added here. The theater values come
        /// from SetTheater(false), which uses its own default of BeforeRestart whatever is passed.
        /// </summary>
        public static void InitializeDataLayer(Expiry expiry = Expiry.BeforeRestart)
        {
            try
            {
                if (TealiumConfiguration.DefaultInstance != null)
                {
                    TealiumDataLayerInitialized = false;
                    if (!MobileApp.Instance.Settings.EnableTealiumSDK)
                    {
                        return;
                    }

                    // Removing the old keys first matters because customer_* values are re-added
                    // only for a signed-in account. Without it, a signed-out session would keep
                    // the previous customer's details.
                    ResetDataLayer();

                    var dataLayer = new Dictionary<string, object>();

                    // A missing account or a null analytics type is sent as "Guest".
                    dataLayer.SafeAdd("member_type", Account.Instance?.CustomerAnalyticsType == null ? "Guest" : Account.Instance?.CustomerAnalyticsType);

                    // ResetDataLayer has just removed the theater keys, so no removal is asked for
                    // here. SetTheater writes them in its own AddToDataLayer call, separate from
                    // the dictionary below.
                    SetTheater(false);

                    if (Account.Instance != null && Account.Instance.IsLoggedIn == true)
                    {
                        dataLayer.SafeAdd("customer_id", Account.Instance?.Customer?.Id);
                        dataLayer.SafeAdd("customer_first_name", Account.Instance?.Customer?.FirstName);
                        dataLayer.SafeAdd("customer_last_name", Account.Instance?.Customer?.LastName);
                        dataLayer.SafeAdd("customer_email", Account.Instance?.Customer?.Email);
                        // customer_country is a fixed value and is not taken from the customer
                        // record.
                        dataLayer.SafeAdd("customer_country", "United States");
                        dataLayer.SafeAdd("customer_postal_code", Account.Instance?.Customer?.PostalCode);
                    }

                    TealiumConfiguration.DefaultInstance?.AddToDataLayer(dataLayer, expiry);

                    // Built only once. Later calls keep the existing list.
                    if (_tealiumKeyValuePairLookup == null)
                    {
                        _tealiumKeyValuePairLookup = TealiumPageConfiguration.GetPagesToTrack();
                    }

                    TealiumDataLayerInitialized = true;
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance?.LogException(ex);
            }
        }

        public static void SetTheater(bool removeTheaterKeys, Expiry expiry = Expiry.BeforeRestart)
        {
            try
            {
                // Sized for the two theater keys.
                var theaterDataLayer = new Dictionary<string, object>(2);
                // With no selected theater, nothing is added and the removal below does not run
                // either, so any earlier theater keys stay in place.
                if (MobileApp.Instance?.SelectedTheater != null)
                {
                    if (removeTheaterKeys)
                    {
                        // Clearing both keys before re-adding them means a theater with a blank
                        // name does not inherit the previous theater's theatre_name.
                        RemoveFromDataLayer(new List<string>() { "theatre_id", "theatre_name" });
                    }

                    theaterDataLayer.SafeAdd("theatre_id", MobileApp.Instance.SelectedTheater.Id);
                    if (String.IsNullOrWhiteSpace(MobileApp.Instance?.SelectedTheater?.Name) == false)
                    {
                        theaterDataLayer.SafeAdd("theatre_name", MobileApp.Instance.SelectedTheater.Name);
                    }

                    // Skips the SDK call when no key was added.
                    if (theaterDataLayer.Count > 0)
                    {
                        TealiumConfiguration.DefaultInstance?.AddToDataLayer(theaterDataLayer, expiry);
                    }
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance?.LogException(ex);
            }
        }

        public static void ResetDataLayer()
        {
            try
            {
                if (!MobileApp.Instance.Settings.EnableTealiumSDK)
                {
                    return;
                }

                // Covers every key that InitializeDataLayer and SetTheater write, so the next
                // initialization starts without the previous customer and theater values.
                RemoveFromDataLayer(new List<string>() { "customer_id", "customer_first_name", "customer_last_name", "customer_email", "customer_country", "customer_postal_code", "customer_email", "member_type", "theatre_id", "theatre_name" });
            }
            catch (Exception ex)
            {
                MobileApp.Instance?.LogException(ex);
            }
        }

        /// <summary>
        /// Passes straight to the SDK without checking EnableTealiumSDK, unlike
        /// RemoveFromDataLayer.
        /// </summary>
        public static void AddToDataLayer(Dictionary<string, object> dataLayer, Expiry expiry)
        {
            try
            {
                TealiumConfiguration.DefaultInstance?.AddToDataLayer(dataLayer, expiry);
            }
            catch (Exception ex)
            {
                MobileApp.Instance?.LogException(ex);
            }
        }

        public static void RemoveFromDataLayer(List<string> keys)
        {
            try
            {
                if (!MobileApp.Instance.Settings.EnableTealiumSDK)
                {
                    return;
                }
                TealiumConfiguration.DefaultInstance?.RemoveFromDataLayer(keys);
            }
            catch (Exception ex)
            {
                MobileApp.Instance?.LogException(ex);
            }
        }

        /// <summary>
        /// Use this to track view event
        /// </summary>
        public static void TrackViewEventByPageName(string pageName, Dictionary<string, object> extraData = null)
        {
            // Checked before the lookup so a disabled SDK does no work. TrackViewEvent checks
            // again when its queued action runs.
            if (!MobileApp.Instance.Settings.EnableTealiumSDK)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(pageName))
            {
                return;
            }

            // An unknown page name returns null, and nothing is sent.
            var pageEvent = GetPageViewEventByPageName(pageName);
            if (pageEvent != null)
            {
                // A new dictionary is built for each view, so extraData from an earlier view of
                // the same page is not kept on the cached entry.
                var attributes = new Dictionary<string, object>();

                // Values come from the stored entry with its own casing. For example, a lookup for
                // "movie rewards sweepstakes reward confirm" sends page_name "movie rewards
                // Sweepstakes Reward Confirm".
                attributes.SafeAdd("page_type", pageEvent.PageType);
                attributes.SafeAdd("page_name", pageEvent.PageName);

                if (extraData != null && extraData.Count > 0)
                {
                    // Extras are added after the two page keys. A caller key named page_type or
                    // page_name therefore meets an existing key, and the result depends on
                    // SafeAdd.
                    foreach (var data in extraData)
                    {
                        attributes.SafeAdd(data.Key, data.Value);
                    }
                }

                // Entries without an EventToTrackName pass that unset value on as the event name.
                TrackViewEvent(pageEvent.EventToTrackName, attributes);
            }
        }

        /// <summary>
        /// Use this to track view event
        /// </summary>
        public static void TrackViewEventByType(Type type, Dictionary<string, object> extraData = null)
        {
            // Type.Name is the simple name without a namespace, so it matches the nameof strings
            // in the table. Unlike the page-name overload, this path checks the enabled setting
            // only later, inside TrackViewEvent.
            var viewModelName = type?.Name?.ToString();
            if (viewModelName == null)
            {
                return;
            }

            // View models that are not in the table return null, so untracked screens send
            // nothing.
            var pageEvent = GetPageViewEventByViewModel(viewModelName);
            if (pageEvent != null)
            {
                var attributes = new Dictionary<string, object>();

                attributes.SafeAdd("page_type", pageEvent.PageType);
                attributes.SafeAdd("page_name", pageEvent.PageName);

                if (extraData != null && extraData.Count > 0)
                {
                    foreach (var data in extraData)
                    {
                        attributes.SafeAdd(data.Key, data.Value);
                    }
                }

                TrackViewEvent(pageEvent.EventToTrackName, attributes);
            }
        }

        /// <summary>
        /// Track the view event
        /// </summary>
        public static void TrackViewEvent(string eventName, Dictionary<string, object> data)
        {
            // The action is queued and the method returns at once. The enabled check and any
            // exception happen inside the action, so the caller never sees a failure. The lambda
            // holds a reference to data rather than a copy, so changes the caller makes before it
            // runs are what get sent.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (!MobileApp.Instance.Settings.EnableTealiumSDK)
                    {
                        return;
                    }
                    TealiumConfiguration.DefaultInstance?.Track(new TealiumView(eventName, data));
                }
                catch (Exception ex)
                {
                    MobileApp.Instance?.LogException(ex);
                }
            });
        }

        /// <summary>
        /// Track the event
        /// </summary>
        public static void TrackEvent(string eventName, Dictionary<string, object> data)
        {
            // Queued the same way as TrackViewEvent, but it sends a TealiumEvent rather than a
            // TealiumView.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (!MobileApp.Instance.Settings.EnableTealiumSDK)
                    {
                        return;
                    }
                    TealiumConfiguration.DefaultInstance?.Track(new TealiumEvent(eventName, data));
                }
                catch (Exception ex)
                {
                    MobileApp.Instance?.LogException(ex);
                }
            });
        }

        public static void TrackShowtimeClick(int movieID, string movieTitle, DateTime showtime)
        {
            var data = new Dictionary<string, object>();
            data.SafeAdd("product_id", movieID);
            data.SafeAdd("product_name", movieTitle);
            // "g" uses the current culture's short date and short time pattern, so this text
            // differs with the device locale.
            data.SafeAdd("showtime", showtime.ToString("g"));
            data.SafeAdd("link_action", "click");

            TrackEvent("select_showtime", data);
        }

        /// <summary>
        /// Get the tealium event based on the view model
        /// </summary>
        public static Models.Teal.TealiumPageEvent GetPageViewEventByViewModel(string viewModelName)
        {
            // Builds the table on first use if InitializeDataLayer has not done so, or if the
            // cached list is empty, so lookups also work before initialization.
            if (_tealiumKeyValuePairLookup == null || _tealiumKeyValuePairLookup.Count == 0)
            {
                _tealiumKeyValuePairLookup = TealiumPageConfiguration.GetPagesToTrack();
            }

            // Both sides are lower-cased and trimmed before comparing, so matching ignores case
            // and outer spaces. The first match in list order wins, and null is returned when
            // nothing matches.
            return _tealiumKeyValuePairLookup?.FirstOrDefault(pageEvent => pageEvent?.ViewModelName?.ToLower()?.Trim() == viewModelName?.ToLower()?.Trim());
        }

        /// <summary>
        /// Get the tealium event based on the page name.
        /// </summary>
        public static Models.Teal.TealiumPageEvent GetPageViewEventByPageName(string pageName)
        {
            if (_tealiumKeyValuePairLookup == null || _tealiumKeyValuePairLookup.Count == 0)
            {
                _tealiumKeyValuePairLookup = TealiumPageConfiguration.GetPagesToTrack();
            }

            // Uses the same case- and space-insensitive comparison against PageName and returns
            // the first match or null.
            return _tealiumKeyValuePairLookup?.FirstOrDefault(pageEvent => pageEvent?.PageName?.ToLower()?.Trim() == pageName?.ToLower()?.Trim());
        }
    }
}
