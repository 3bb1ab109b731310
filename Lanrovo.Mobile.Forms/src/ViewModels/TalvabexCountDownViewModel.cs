/*
 * Holds the confirmed showtimes and timer settings bound by a countdown display, and picks the
 * showtime the timer should target. The first showtime stays the target until
 * MinutesToDisplayMessageAfterCountDown minutes after it starts. After that the target moves to
 * any later showtime, or to default(DateTime) when there is none.
 */
using Lanrovo.Mobile.Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TalvabexCountDownViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Replacing the whole collection raises ConfirmedShowtimes; items added to the existing
        /// collection notify through the ObservableCollection itself. GetNextShowtimeForTimer
        /// treats the first element as the current showtime.
        /// </summary>
        private ObservableCollection<ConfirmationShowtimeMiniViewModel> _confirmedShowtimes = new ObservableCollection<ConfirmationShowtimeMiniViewModel>();
        /// <summary>
        /// Minutes after the first showtime starts during which it remains the timer target;
        /// defaults to 20.
        /// </summary>
        private int _minutesToDisplayMessageAfterCountDown = 20;
        private TimeSpan _timerElapsedInterval = TimeSpan.FromMinutes(1);
        private string _timerTicketIcon;
        private bool _ticketsOnly;


        public ObservableCollection<ConfirmationShowtimeMiniViewModel> ConfirmedShowtimes
        {
            get => _confirmedShowtimes;
            set
            {
                _confirmedShowtimes = value;
                RaisePropertyChanged(nameof(ConfirmedShowtimes));
            }
        }

        public int MinutesToDisplayMessageAfterCountDown
        {
            get => _minutesToDisplayMessageAfterCountDown;
            set
            {
                _minutesToDisplayMessageAfterCountDown = value;
                RaisePropertyChanged(nameof(MinutesToDisplayMessageAfterCountDown));
            }
        }

        public TimeSpan TimerElapsedInterval
        {
            get => _timerElapsedInterval;
            set
            {
                _timerElapsedInterval = value;
                RaisePropertyChanged(nameof(TimerElapsedInterval));
            }
        }

        public string TimerTicketIcon
        {
            get => _timerTicketIcon;
            set
            {
                _timerTicketIcon = value;
                RaisePropertyChanged(nameof(TimerTicketIcon));
            }
        }

        /// <summary>
        /// Holds the assigned value; true when the booking holds tickets without concessions.
        /// </summary>
        public bool TicketsOnly
        {
            get => _ticketsOnly;
            set
            {
                _ticketsOnly = value;
                RaisePropertyChanged(nameof(TicketsOnly));
            }
        }

        public TalvabexCountDownViewModel(ILifetimeScope scope) : base(scope)
        {
        }

        /// <summary>
        /// Example with the default 20 minutes and a first showtime at 19:00: at 18:30 it returns
        /// 19:00 because that start is still ahead. At 19:15 it also returns 19:00, since 19:20 is
        /// not yet past. At 19:25 it returns the first listed showtime that starts after now, or
        /// default(DateTime) if there is none. An empty collection also returns default(DateTime).
        /// </summary>
        public DateTime GetNextShowtimeForTimer()
        {
            if (_confirmedShowtimes.Count <= 0) return default(DateTime);
            var firstConfirmedShowtime = _confirmedShowtimes.First();
            var now = DateTime.Now;

            if (firstConfirmedShowtime.StartTime > DateTime.Now)
            {
                return firstConfirmedShowtime.StartTime;
            }

            if (firstConfirmedShowtime.StartTime.AddMinutes(MinutesToDisplayMessageAfterCountDown) >= now)
            {
                return firstConfirmedShowtime.StartTime;
            }

            var nextItem = _confirmedShowtimes.FirstOrDefault(x => x.StartTime > DateTime.Now);
            return nextItem != null ? nextItem.StartTime : default(DateTime);
        }
    }
}
