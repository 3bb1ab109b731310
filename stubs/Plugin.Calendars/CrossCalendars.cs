// Stand-in for Plugin.Calendars' CrossCalendars (not served here): the phone's calendars and events kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Calendars.Abstractions;

namespace Plugin.Calendars
{
    public static class CrossCalendars
    {
        static readonly Lazy<ICalendars> current = new Lazy<ICalendars>(() => new InMemoryCalendars());

        public static ICalendars Current => current.Value;
    }

    // One editable calendar of a Google account, as on a fresh Android phone.
    class InMemoryCalendars : ICalendars
    {
        readonly List<Calendar> calendars = new List<Calendar>
        {
            new Calendar { ExternalID = "1", Name = "Personal", AccountName = "lanrovo.phone@gmail.com", CanEditEvents = true },
        };

        readonly Dictionary<string, List<CalendarEvent>> events = new Dictionary<string, List<CalendarEvent>>();

        int lastEventId;

        public Task<IList<Calendar>> GetCalendarsAsync()
        {
            lock (calendars)
                return Task.FromResult<IList<Calendar>>(calendars.ToList());
        }

        // Null for an unknown id.
        public Task<Calendar> GetCalendarByIdAsync(string externalId)
        {
            lock (calendars)
                return Task.FromResult(calendars.FirstOrDefault(c => c.ExternalID == externalId));
        }

        // The events that overlap [start, end].
        public Task<IList<CalendarEvent>> GetEventsAsync(Calendar calendar, DateTime start, DateTime end)
        {
            lock (calendars)
                return Task.FromResult<IList<CalendarEvent>>(EventsOf(calendar).Where(e => e.Start <= end && e.End >= start).ToList());
        }

        public Task AddOrUpdateEventAsync(Calendar calendar, CalendarEvent calendarEvent)
        {
            if (calendarEvent == null)
                throw new ArgumentNullException(nameof(calendarEvent));
            lock (calendars)
            {
                var list = EventsOf(calendar);
                if (!calendar.CanEditEvents)
                    throw new ArgumentException("Cannot add event to readonly calendar", nameof(calendar));
                if (string.IsNullOrEmpty(calendarEvent.ExternalID))
                    calendarEvent.ExternalID = (++lastEventId).ToString();
                list.RemoveAll(e => e.ExternalID == calendarEvent.ExternalID);
                list.Add(calendarEvent);
            }
            return Task.CompletedTask;
        }

        public Task<bool> DeleteEventAsync(Calendar calendar, CalendarEvent calendarEvent)
        {
            lock (calendars)
                return Task.FromResult(EventsOf(calendar).RemoveAll(e => e.ExternalID == calendarEvent?.ExternalID) > 0);
        }

        List<CalendarEvent> EventsOf(Calendar calendar)
        {
            if (calendar == null)
                throw new ArgumentNullException(nameof(calendar));
            if (!calendars.Any(c => c.ExternalID == calendar.ExternalID))
                throw new ArgumentException("Unknown calendar", nameof(calendar));
            if (!events.TryGetValue(calendar.ExternalID, out var list))
                events[calendar.ExternalID] = list = new List<CalendarEvent>();
            return list;
        }
    }
}
