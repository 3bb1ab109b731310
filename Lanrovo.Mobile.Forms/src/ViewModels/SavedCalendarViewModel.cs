/*
 * Lets the user add one showtime to a device calendar that was chosen earlier, or go on to pick
 * another calendar or calendar app. Prepare copies the showtime details into private fields, and
 * Initialize then runs LoadData. LoadData reads the stored calendar id through ExternalID, fetches
 * that calendar from CrossCalendars and maps its account name to a friendly DisplayName. The
 * commands read the same fields: they either write an event and record it in the app's event
 * tracking, or pass the details on to another view model and close this one.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.AppCenter.Analytics;
using Plugin.Calendars;
using Plugin.Calendars.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class SavedCalendarViewModel : TalvabexViewModel<SavedCalendarViewModel.Parameters>
    {
        /// <summary>
        /// Navigation payload carrying the showtime data that ends up in the calendar event and in
        /// the tracking record.
        /// </summary>
        public class Parameters
        {
            public int ShowtimeId { get; set; }
            public string? Title { get; set; }
            public DateTime StartTime { get; set; }
            public string? TheatreName { get; set; }
            public string? TheatreAddress { get; set; }
        }

        /// <summary>
        /// Reads and writes the shared Settings.CalendarExternalID value, so the calendar stored
        /// here is the same one that SelectCalendarAppViewModel reads and preselects.
        /// </summary>
        public string ExternalID
        {
            get
            {
                return Settings.CalendarExternalID;
            }
            private set
            {
                Settings.CalendarExternalID = value;
            }
        }
        private int _showtimeId;
        private DateTime _startTime;
        private string _title;
        private string _theatreName;
        private string _theatreAddress;
        /// <summary>
        /// The copied fields below are what the commands read; if no parameter arrives, they keep
        /// their defaults (0, default DateTime, null strings).
        /// </summary>
        private Parameters _parameters;

        private const string OUTLOOK = "Outlook";
        private const string APPLE_CALENDAR = "Apple Calendar";
        private const string GOOGLE_CALENDAR = "Google Calendar";
        private const string ICLOUD = "iCloud";
        private const string GMAIL = "gmail";
        [ObservableProperty]
        Calendar? _selectedCalendar;
        [ObservableProperty]
        string? _displayName;
        [ObservableProperty]
        CalendarApp? _selectedcalendarApp;
        [ObservableProperty]
        ObservableCollection<CalendarApp>? _selectedCalendarApps;
        public SavedCalendarViewModel(ILifetimeScope scope)
            : base(scope)
        {
        }

        /// <summary>
        /// A null parameter is ignored, which leaves every showtime field at its default.
        /// </summary>
        public override void Prepare(Parameters parameter)
        {
            if (parameter != null)
            {
                _parameters = parameter;
                _showtimeId = _parameters.ShowtimeId;
                _startTime = _parameters.StartTime;
                _title = _parameters.Title;
                _theatreName = _parameters.TheatreName;
                _theatreAddress = _parameters.TheatreAddress;
            }
        }
        public override async Task Initialize()
        {
            await base.Initialize();
            await LoadData();
        }

        public async Task LoadData()
        {
            // IsBusy is cleared in finally, so it resets even when the lookup throws and the
            // exception is only logged.
            IsBusy = true;
            try
            {
                // With no stored id, nothing is loaded and both SelectedCalendar and DisplayName
                // stay unset.
                if (!string.IsNullOrEmpty(ExternalID))
                {
                    SelectedCalendar = await CrossCalendars.Current.GetCalendarByIdAsync(ExternalID);
                    // Outlook and iCloud must match the whole account name, ignoring case, while
                    // gmail only has to appear somewhere in it; for example, an account name
                    // containing "Gmail" maps to "Google Calendar".
                    if (SelectedCalendar.AccountName.Equals(OUTLOOK, StringComparison.CurrentCultureIgnoreCase))
                    {
                        DisplayName = OUTLOOK;
                    }
                    else if (SelectedCalendar.AccountName.Equals(ICLOUD, StringComparison.CurrentCultureIgnoreCase))
                    {
                        DisplayName = APPLE_CALENDAR;
                    }
                    else if (SelectedCalendar.AccountName.Contains(GMAIL, StringComparison.CurrentCultureIgnoreCase))
                    {
                        DisplayName = GOOGLE_CALENDAR;
                    }
                    else
                    {
                        // Any other account name is shown exactly as it is.
                        DisplayName = SelectedCalendar.AccountName;
                    }
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        async Task Cancel()
        {
            try
            {
                await Close();
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        [RelayCommand]
        async Task SaveCalendar()
        {
            try
            {
                // If no calendar is stored, the command does nothing: no event, no tracking, no
                // close.
                if (!string.IsNullOrEmpty(ExternalID))
                {
                    var calendar = await CrossCalendars.Current.GetCalendarByIdAsync(ExternalID);
                    // The event always lasts two hours, so a 19:30 start ends at 21:30. The
                    // location joins the theatre name and address with ", ", and one reminder is
                    // added using CalendarEventReminder's default settings.
                    var calendarEvent = new CalendarEvent
                    {
                        Location = _theatreName + ", " + _theatreAddress,
                        Name = _title,
                        Start = _startTime,
                        End = _startTime.AddHours(2),
                        Reminders = new List<CalendarEventReminder>() {
                                new CalendarEventReminder(),
                            }
                    };
                    await CrossCalendars.Current.AddOrUpdateEventAsync(
                                calendar,
                                calendarEvent);
                    // Tracking, closing and the toast only run after AddOrUpdateEventAsync
                    // succeeds; if it throws, none of them run and the error is logged.
                    StartCalendarEventTracking();
                    await Close();
                    ShowPopToast("Added to your calendar", 2000);
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        [RelayCommand]
        async Task UpdateCalendarApp()
        {
            try
            {
                // Forwards the same showtime data to the app picker, so the event can still be
                // created after a different app is chosen.
                var navArgs = new SelectCalendarAppViewModel.Parameters
                {
                    ShowtimeId = _showtimeId,
                    StartTime = _startTime,
                    Title = _title,
                    TheatreName = _theatreName,
                    TheatreAddress = _theatreAddress,
                };
                await Navigate<SelectCalendarAppViewModel, SelectCalendarAppViewModel.Parameters>(navArgs, true);
                await Close();
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Looks up a tracking record by the showtime id as a string. A new record is built only
        /// when none exists; an existing record is passed back to UpdateCalendarEventTracking
        /// unchanged.
        /// </summary>
        void StartCalendarEventTracking()
        {
            var item = MobileApp.Instance.GetCalendarEventTracking(_showtimeId.ToString());
            if (item == null)
            {
                item = CreateCalendarEventTrackingItem();
            }
            MobileApp.Instance.UpdateCalendarEventTracking(item);
        }

        CalendarEventTracking CreateCalendarEventTrackingItem()
        {
            // End time uses the same two-hour rule as the event in SaveCalendar, and ExternalId
            // records the calendar the event went into.
            CalendarEventTracking calendarEvent = new CalendarEventTracking
            {
                Id = _showtimeId.ToString(),
                ExternalId = ExternalID,
                StartTime = _startTime,
                EndTime = _startTime.AddHours(2),
                Title = _title
            };
            return calendarEvent;
        }

        [RelayCommand]
        async Task UpdateCalendar()
        {
            try
            {
                // Keeps only editable calendars whose account name exactly matches the current
                // calendar's account, so the next screen offers calendars from that same account.
                var calendars = await CrossCalendars.Current.GetCalendarsAsync();
                var calendarApps = calendars.Where((x) => x.AccountName == SelectedCalendar.AccountName && x.CanEditEvents == true).Select(a => new CalendarApp
                {
                    AccountName = a.AccountName,
                    ExternalId = a.ExternalID,
                    Name = a.Name,
                }).ToList();
                SelectedCalendarApps = new ObservableCollection<CalendarApp>(calendarApps);
                var navArgs = new SelectCalendarViewModel.Parameters
                {
                    SelectedCalendarApps = SelectedCalendarApps,
                    ShowtimeId = _showtimeId,
                    StartTime = _startTime,
                    Title = _title,
                    TheatreAddress = _theatreAddress,
                    TheatreName = _theatreName
                };
                await Navigate<SelectCalendarViewModel, SelectCalendarViewModel.Parameters>(navArgs, true);
                await Close();
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
    }
}
