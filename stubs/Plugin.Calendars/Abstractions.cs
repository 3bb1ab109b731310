// Stand-in for Plugin.Calendars.Abstractions (not served here): the calendar and event types the app uses.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.Calendars.Abstractions
{
    public class Calendar
    {
        public string Name { get; set; }

        public string AccountName { get; set; }

        public string ExternalID { get; set; }

        public bool CanEditEvents { get; set; }
    }

    public class CalendarEvent
    {
        public string Name { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public string Location { get; set; }

        public IList<CalendarEventReminder> Reminders { get; set; }

        // Set by AddOrUpdateEventAsync.
        public string ExternalID { get; set; }
    }

    public class CalendarEventReminder
    {
    }

    public interface ICalendars
    {
        Task<IList<Calendar>> GetCalendarsAsync();

        Task<Calendar> GetCalendarByIdAsync(string externalId);

        Task<IList<CalendarEvent>> GetEventsAsync(Calendar calendar, DateTime start, DateTime end);

        Task AddOrUpdateEventAsync(Calendar calendar, CalendarEvent calendarEvent);

        Task<bool> DeleteEventAsync(Calendar calendar, CalendarEvent calendarEvent);
    }
}
