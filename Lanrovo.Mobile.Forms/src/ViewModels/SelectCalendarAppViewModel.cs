/*
 * Lets the user choose which calendar app (account) should receive showtime events, then passes
 * that account's editable calendars to SelectCalendarViewModel. LoadData fetches every device
 * calendar, caches the list in _crossCalendars and builds one CalendarApp per account with a
 * friendly DisplayName. If a calendar id is already stored in settings, its account is
 * preselected. CheckBoxChanged keeps exactly one entry ticked, and SelectApp filters the cached
 * calendars to the chosen account and navigates on. SelectApp relies on LoadData having filled
 * _crossCalendars first.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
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
    public partial class SelectCalendarAppViewModel : TalvabexViewModel<SelectCalendarAppViewModel.Parameters>
    {
        public class Parameters
        {
            public int ShowtimeId { get; set; }
            public string? Title { get; set; }
            public DateTime StartTime { get; set; }
            public string? TheatreName { get; set; }
            public string? TheatreAddress { get; set; }
        }

        /// <summary>
        /// Shares Settings.CalendarExternalID with SavedCalendarViewModel; it is only read here, to
        /// preselect the account of the calendar already in use.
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
        /// <summary>
        /// Defaults that apply when Prepare receives no parameter; a non-null parameter replaces
        /// all of them, including setting Title or the theatre fields to null.
        /// </summary>
        private int _showtimeId = -1;
        private DateTime _startTime = DateTime.Now;
        private string _title = string.Empty;
        private string _theatreName = string.Empty;
        private string _theatreAddress = string.Empty;
        private Parameters _parameters;

        private const string OUTLOOK = "Outlook";
        private const string APPLE_CALENDAR = "Apple Calendar";
        private const string GOOGLE_CALENDAR = "Google Calendar";
        private const string ICLOUD = "iCloud";
        private const string GMAIL = "gmail";
        /// <summary>
        /// Full calendar list from the most recent LoadData, kept so SelectApp can filter it again
        /// without another device query.
        /// </summary>
        private IList<Calendar> _crossCalendars;
        [ObservableProperty]
        ObservableCollection<CalendarApp>? _calendarApps;
        [ObservableProperty]
        ObservableCollection<CalendarApp>? _selectedCalendarApps;
        [ObservableProperty]
        CalendarApp? _selectedCalendarApp;
        public SelectCalendarAppViewModel(ILifetimeScope scope)
            : base(scope)
        {
        }

        /// <summary>
        /// Makes the checkboxes behave like radio buttons: the entry that Equals matches is ticked
        /// and becomes SelectedCalendarApp, and every other entry is unticked. While IsBusy is set,
        /// for example during LoadData or another pass of this loop, the call is ignored.
        /// </summary>
        [RelayCommand]
        void CheckBoxChanged(CalendarApp? calendarItem)
        {
            if (IsBusy)
                return;
            if (calendarItem is null)
                return;
            try
            {
                IsBusy = true;
                foreach (var ca in CalendarApps)
                {
                    if (ca.Equals(calendarItem))
                    {
                        ca.IsSelected = true;
                        SelectedCalendarApp = calendarItem;
                    }
                    else
                    {
                        ca.IsSelected = false;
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

        public override async Task Initialize()
        {
            await base.Initialize();
            await LoadData();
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
        async Task SelectApp()
        {
            try
            {
                // Without a selection, the user is alerted and stays on this screen.
                if (SelectedCalendarApp == null)
                {
                    ShowAlert("Attention", "You must select one calendar app to continue.", "OK");
                    return;
                }
                // Keeps every editable calendar under the chosen account name; unlike the list in
                // LoadData, Name is filled in, because the next screen lists individual calendars.
                var calendarApps = _crossCalendars.Where((x) => x.AccountName == SelectedCalendarApp.AccountName && x.CanEditEvents == true).Select(a => new CalendarApp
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
                    TheatreName = _theatreName,
                    TheatreAddress = _theatreAddress
                };
                await Navigate<SelectCalendarViewModel, SelectCalendarViewModel.Parameters>(navArgs, true);
                await Close();
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        public async Task LoadData()
        {
            IsBusy = true;
            try
            {
                _crossCalendars = await CrossCalendars.Current.GetCalendarsAsync();
                // Groups editable calendars by account and keeps the first calendar of each group.
                // For example, two editable calendars under one account and one under another give
                // two entries, and each entry's ExternalId is that first calendar's id.
                var result = _crossCalendars.Where((x) => x.CanEditEvents == true).GroupBy(x => x.AccountName).Select(y => y.First()).Select(a => new CalendarApp
                {
                    AccountName = a.AccountName,
                    ExternalId = a.ExternalID
                }).ToList();
                // An empty result means no editable calendar exists, so the user is alerted and
                // the screen closes instead of showing an empty list.
                if (result.Any())
                {
                    CalendarApps = new ObservableCollection<CalendarApp>(result);
                    foreach (var ca in CalendarApps)
                    {
                        // Same naming rule as SavedCalendarViewModel: whole-name matches for
                        // Outlook and iCloud, a substring match for gmail, and otherwise the raw
                        // account name.
                        if (ca.AccountName.Equals(OUTLOOK, StringComparison.CurrentCultureIgnoreCase))
                        {
                            ca.DisplayName = OUTLOOK;
                        }
                        else if (ca.AccountName.Equals(ICLOUD, StringComparison.CurrentCultureIgnoreCase))
                        {
                            ca.DisplayName = APPLE_CALENDAR;
                        }
                        else if (ca.AccountName.Contains(GMAIL, StringComparison.CurrentCultureIgnoreCase))
                        {
                            ca.DisplayName = GOOGLE_CALENDAR;
                        }
                        else
                        {
                            ca.DisplayName = ca.AccountName;
                        }
                    }

                    if (!string.IsNullOrEmpty(ExternalID))
                    {
                        var selectedDefaultCalendar = await CrossCalendars.Current.GetCalendarByIdAsync(ExternalID);
                        // Preselection is a new CalendarApp object rather than one of the list
                        // entries; the list entries show the tick through IsSelected on every
                        // entry that has the same account name.
                        SelectedCalendarApp = new CalendarApp
                        {
                            AccountName = selectedDefaultCalendar.AccountName,
                            ExternalId = ExternalID,
                        };
                        foreach (var ca in CalendarApps)
                        {
                            ca.IsSelected = ca.AccountName == selectedDefaultCalendar.AccountName;
                        }
                    }
                }
                else
                {
                    ShowAlert("Attention", "You must install at least one calendar app to continue.", "OK");
                    await Close();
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
        /// The showtime values are only passed along to SelectCalendarViewModel in SelectApp; a
        /// null parameter leaves the field defaults in place.
        /// </summary>
        public override void Prepare(Parameters parameter)
        {
            if (parameter != null)
            {
                _parameters = parameter;
                _showtimeId = _parameters.ShowtimeId;
                _startTime = _parameters.StartTime;
                _title = _parameters.Title;
                _theatreAddress = _parameters.TheatreAddress;
                _theatreName = _parameters.TheatreName;
            }
        }
    }
}
