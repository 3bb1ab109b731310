/*
 * Lets the user pick one calendar from a list of calendar apps and adds a two-hour event for a
 * showtime to it. Prepare copies the navigation parameters into fields, and Initialize then runs
 * LoadData, which preselects the calendar whose id was saved in Settings. CheckBoxChanged leaves
 * only the tapped item flagged and mirrors it into SelectedCalendar. SelectCalendar saves that id,
 * writes the event through CrossCalendars, records tracking keyed by showtime id, closes the page
 * and shows a toast.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Plugin.Calendars;
using Plugin.Calendars.Abstractions;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Lanrovo.Mobile.Forms.Models;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class SelectCalendarViewModel : TalvabexViewModel<SelectCalendarViewModel.Parameters>
    {
        /// <summary>
        /// SelectedCalendarApps is assigned by reference in Prepare, so IsSelected flags set here
        /// change the caller's collection instance too.
        /// </summary>
        public class Parameters
        {
            public ObservableCollection<CalendarApp> SelectedCalendarApps { get; set; }
            public int ShowtimeId { get; set; }
            public string Title { get; set; }
            public DateTime StartTime { get; set; }
            public string TheatreName { get; set; }
            public string TheatreAddress { get; set; }
        }

        int _showtimeId;
        DateTime _startTime; 
        string _title;
        string _theatreName;
        string _theatreAddress;

        private Parameters _parameters;

        Calendar selectedCalendar;
        CalendarEvent calendarEvent;

        [ObservableProperty]
        ObservableCollection<CalendarApp> _selectedCalendarApps;

        [ObservableProperty]
        CalendarApp _selectedCalendar;

        /// <summary>
        /// Backed directly by Settings, so the chosen calendar id outlives this view model and is
        /// read again by the next LoadData.
        /// </summary>
        public string ExternalID
        {
            get { return Settings.CalendarExternalID; }
            private set { Settings.CalendarExternalID = value; }
        }
             
        public SelectCalendarViewModel(ILifetimeScope scope)
            : base(scope)
        {
        }

        /// <summary>
        /// A null parameter is ignored, leaving every field at its default.
        /// </summary>
        public override void Prepare(Parameters parameter)
        {
            if (parameter != null)
            {
                _parameters = parameter;

                SelectedCalendarApps = _parameters.SelectedCalendarApps;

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

        /// <summary>
        /// With no saved id nothing is preselected. Otherwise the saved calendar is fetched for its
        /// account name, and each app is flagged when its ExternalId matches the fetched calendar's
        /// ExternalID.
        /// </summary>
        public async Task LoadData()
        {
            IsBusy = true;

            try
            {
                if (!string.IsNullOrEmpty(ExternalID))
                {
                    var account = await CrossCalendars.Current.GetCalendarByIdAsync(ExternalID);

                    SelectedCalendar = new CalendarApp()
                    {
                        AccountName = account.AccountName,
                        ExternalId = ExternalID
                    };

                    foreach(var calendarItem in SelectedCalendarApps)
                    {
                        calendarItem.IsSelected = calendarItem.ExternalId == account.ExternalID;
                    }

                    // If the saved calendar is not in the list, the selection is cleared so the
                    // user has to choose again.
                    if (!SelectedCalendarApps.Any(c => c.IsSelected))
                        SelectedCalendar = null;
                }

                // Returning from inside try still runs the finally block, so IsBusy is always
                // reset.
                return;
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
        private void CheckBoxChanged(CalendarApp calendarItem)
        {
            // Calls arriving while LoadData runs, or while this method is setting flags, are
            // ignored.
            if (IsBusy)
                return;

            if (calendarItem == null)
                return;

            try
            {
                IsBusy = true;

                // Every item that is not the tapped one is unflagged, turning the checkboxes into
                // a single choice.
                foreach(var item in SelectedCalendarApps)
                {
                    if(item.Equals(calendarItem))
                    {
                        item.IsSelected = true;
                        SelectedCalendar = calendarItem;
                    }
                    else
                    {
                        item.IsSelected = false;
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

        /// <summary>
        /// Closes without writing anything; a second tap is not run while the first close is still
        /// awaited.
        /// </summary>
        [RelayCommand(AllowConcurrentExecutions = false)]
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

        [RelayCommand(AllowConcurrentExecutions = false)]
        async Task SelectCalendar()
        {
            try
            {
                if(SelectedCalendar == null)
                {
                    ShowAlert("Attention", "You must select one calendar to continue.", "OK");
                    return;
                }

                // An empty ExternalId makes the command do nothing: no event is written and the
                // page stays open.
                if(!string.IsNullOrEmpty(SelectedCalendar.ExternalId))
                {
                    // The id is saved before the event is written, so it is kept even if the
                    // calendar calls below throw.
                    ExternalID = SelectedCalendar.ExternalId;

                    selectedCalendar  = await CrossCalendars.Current.GetCalendarByIdAsync(SelectedCalendar.ExternalId);
                    // The end time is the start plus two hours, for example a 19:30 start gives
                    // 21:30. Location joins the theatre name and address with a comma.
                    calendarEvent = new CalendarEvent()
                    {
                        Location    = _theatreName + ", " + _theatreAddress,
                        Name        = _title,
                        Start       = _startTime,
                        End         = _startTime.AddHours(2),
                        Reminders = new List<CalendarEventReminder>()
                      {
                          new CalendarEventReminder()
                      }
                    };

                    await CrossCalendars.Current.AddOrUpdateEventAsync(selectedCalendar, calendarEvent);

                    // Runs only after AddOrUpdateEventAsync returns, because an exception skips
                    // straight to the catch.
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

        /// <summary>
        /// Looks up tracking by the showtime id as a string. An existing entry is passed back
        /// unchanged, keeping its own ExternalId, and a new one is built only when none is found.
        /// </summary>
        void StartCalendarEventTracking()
        {
            var calendarEventItem = MobileApp.Instance.GetCalendarEventTracking(_showtimeId.ToString());

            if (calendarEventItem == null)
                calendarEventItem = CreateCalendarEventTrackingItem();

            MobileApp.Instance.UpdateCalendarEventTracking(calendarEventItem);
        }

        /// <summary>
        /// Reads SelectedCalendar.ExternalId, so it must run while SelectedCalendar is non-null, as
        /// it is inside SelectCalendar.
        /// </summary>
        CalendarEventTracking CreateCalendarEventTrackingItem()
        {
            return new CalendarEventTracking()
            {
                Id          = _showtimeId.ToString(),
                ExternalId  = SelectedCalendar.ExternalId,
                StartTime   = _startTime,
                EndTime     = _startTime.AddHours(2),
                Title       = _title
            };
        }
    }
}
