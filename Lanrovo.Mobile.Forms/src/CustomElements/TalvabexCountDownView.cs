using System;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// Counts down to the next booked showtime: "1 hr 20 min" over CountingDownMessage, then
    /// CountDownCompletedMessage for MinutesToDisplayMessageAfterCountDown minutes after the start.
    /// The text is refreshed every TimerElapsedInterval between StartTimer and StopTimer.
    /// </summary>
    public class TalvabexCountDownView : ContentView
    {
        public static readonly BindableProperty CountDownShowtimesProperty =
            BindableProperty.Create(nameof(CountDownShowtimes), typeof(IEnumerable<ConfirmationShowtimeMiniViewModel>), typeof(TalvabexCountDownView), null,
                propertyChanged: OnCountDownSourceChanged);

        public static readonly BindableProperty CountDownCompletedMessageProperty =
            BindableProperty.Create(nameof(CountDownCompletedMessage), typeof(string), typeof(TalvabexCountDownView), string.Empty,
                propertyChanged: OnDisplayTextChanged);

        public static readonly BindableProperty CountingDownMessageProperty =
            BindableProperty.Create(nameof(CountingDownMessage), typeof(string), typeof(TalvabexCountDownView), string.Empty,
                propertyChanged: OnDisplayTextChanged);

        public static readonly BindableProperty HourLabelProperty =
            BindableProperty.Create(nameof(HourLabel), typeof(string), typeof(TalvabexCountDownView), "hr",
                propertyChanged: OnDisplayTextChanged);

        public static readonly BindableProperty MinuteLabelProperty =
            BindableProperty.Create(nameof(MinuteLabel), typeof(string), typeof(TalvabexCountDownView), "min",
                propertyChanged: OnDisplayTextChanged);

        public static readonly BindableProperty MinutesToDisplayMessageAfterCountDownProperty =
            BindableProperty.Create(nameof(MinutesToDisplayMessageAfterCountDown), typeof(int), typeof(TalvabexCountDownView), 20,
                propertyChanged: OnCountDownSourceChanged);

        /// <summary>
        /// How often the text is refreshed while the timer runs. A zero or negative value (for
        /// example an unresolved binding) falls back to one minute.
        /// </summary>
        public static readonly BindableProperty TimerElapsedIntervalProperty =
            BindableProperty.Create(nameof(TimerElapsedInterval), typeof(TimeSpan), typeof(TalvabexCountDownView), TimeSpan.FromMinutes(1));

        private readonly ThemeLabel _timeLabel;
        private readonly ThemeLabel _messageLabel;

        private DateTime? _targetTime;
        private bool _timerRunning;
        // Bumped on every start and stop, so a timer callback from an earlier start ends itself.
        private int _timerGeneration;

        public TalvabexCountDownView()
        {
            _timeLabel = new ThemeLabel
            {
                LabelStyle = ThemeLabelStyle.Header,
                HorizontalTextAlignment = TextAlignment.Center,
                IsVisible = false
            };
            _messageLabel = new ThemeLabel
            {
                LabelStyle = ThemeLabelStyle.BodyText,
                HorizontalTextAlignment = TextAlignment.Center
            };

            Content = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Center,
                Children = { _timeLabel, _messageLabel }
            };
        }

        public IEnumerable<ConfirmationShowtimeMiniViewModel> CountDownShowtimes
        {
            get => (IEnumerable<ConfirmationShowtimeMiniViewModel>)GetValue(CountDownShowtimesProperty);
            set => SetValue(CountDownShowtimesProperty, value);
        }

        public string CountDownCompletedMessage
        {
            get => (string)GetValue(CountDownCompletedMessageProperty);
            set => SetValue(CountDownCompletedMessageProperty, value);
        }

        public string CountingDownMessage
        {
            get => (string)GetValue(CountingDownMessageProperty);
            set => SetValue(CountingDownMessageProperty, value);
        }

        public string HourLabel
        {
            get => (string)GetValue(HourLabelProperty);
            set => SetValue(HourLabelProperty, value);
        }

        public string MinuteLabel
        {
            get => (string)GetValue(MinuteLabelProperty);
            set => SetValue(MinuteLabelProperty, value);
        }

        public int MinutesToDisplayMessageAfterCountDown
        {
            get => (int)GetValue(MinutesToDisplayMessageAfterCountDownProperty);
            set => SetValue(MinutesToDisplayMessageAfterCountDownProperty, value);
        }

        public TimeSpan TimerElapsedInterval
        {
            get => (TimeSpan)GetValue(TimerElapsedIntervalProperty);
            set => SetValue(TimerElapsedIntervalProperty, value);
        }

        /// <summary>
        /// The countdown's own view model. Setting it does not change the BindingContext, so the
        /// property bindings set on this view keep resolving against the parent's context; its
        /// showtimes are used when CountDownShowtimes is not bound.
        /// </summary>
        public TalvabexCountDownViewModel ViewModel { get; set; }

        /// <summary>
        /// Safe to call while running: it always refreshes the text, and starts the periodic
        /// refresh only once.
        /// </summary>
        public void StartTimer()
        {
            ResetCountDownTarget();
            UpdateCountDownLabel();

            if (_timerRunning)
            {
                return;
            }

            _timerRunning = true;
            var generation = ++_timerGeneration;
            var interval = TimerElapsedInterval > TimeSpan.Zero ? TimerElapsedInterval : TimeSpan.FromMinutes(1);

            Device.StartTimer(interval, () =>
            {
                if (!_timerRunning || generation != _timerGeneration)
                {
                    return false;
                }

                OnTimerElapsed();
                return true;
            });
        }

        /// <summary>
        /// Safe to call when no timer runs.
        /// </summary>
        public void StopTimer()
        {
            if (!_timerRunning)
            {
                return;
            }

            _timerRunning = false;
            _timerGeneration++;
        }

        /// <summary>
        /// Picks the showtime to count down to: the first one while it has not started or started
        /// less than MinutesToDisplayMessageAfterCountDown minutes ago, otherwise the first one
        /// still ahead. With none, the target is cleared and UpdateCountDownLabel shows nothing.
        /// </summary>
        public void ResetCountDownTarget()
        {
            var showtimes = GetShowtimes();
            _targetTime = null;

            if (showtimes.Count == 0)
            {
                return;
            }

            var now = DateTime.Now;
            var first = showtimes[0];

            if (first.StartTime.AddMinutes(MinutesToDisplayMessageAfterCountDown) >= now)
            {
                _targetTime = first.StartTime;
                return;
            }

            var next = showtimes.FirstOrDefault(s => s.StartTime > now);
            if (next != null)
            {
                _targetTime = next.StartTime;
            }
        }

        public void UpdateCountDownLabel()
        {
            if (_targetTime == null)
            {
                _timeLabel.Text = string.Empty;
                _timeLabel.IsVisible = false;
                _messageLabel.Text = string.Empty;
                return;
            }

            var remaining = _targetTime.Value - DateTime.Now;
            if (remaining > TimeSpan.Zero)
            {
                _timeLabel.Text = FormatRemaining(remaining);
                _timeLabel.IsVisible = true;
                _messageLabel.Text = CountingDownMessage;
            }
            else
            {
                _timeLabel.Text = string.Empty;
                _timeLabel.IsVisible = false;
                _messageLabel.Text = CountDownCompletedMessage;
            }
        }

        private void OnTimerElapsed()
        {
            // Once the message window after the start has passed, move on to the next showtime.
            if (_targetTime == null || _targetTime.Value.AddMinutes(MinutesToDisplayMessageAfterCountDown) < DateTime.Now)
            {
                ResetCountDownTarget();
            }

            UpdateCountDownLabel();
        }

        /// <summary>
        /// Whole minutes, rounded up so the last minute shows "1 min" rather than "0 min":
        /// "2 hr 5 min", or "45 min" under an hour.
        /// </summary>
        private string FormatRemaining(TimeSpan remaining)
        {
            var totalMinutes = (int)Math.Ceiling(remaining.TotalMinutes);
            var hours = totalMinutes / 60;
            var minutes = totalMinutes % 60;

            return hours > 0
                ? $"{hours} {HourLabel} {minutes} {MinuteLabel}"
                : $"{minutes} {MinuteLabel}";
        }

        /// <summary>
        /// CountDownShowtimes when bound, else the view model's showtimes (set through ViewModel
        /// or given as the BindingContext).
        /// </summary>
        private IList<ConfirmationShowtimeMiniViewModel> GetShowtimes()
        {
            var source = CountDownShowtimes
                ?? ViewModel?.ConfirmedShowtimes
                ?? (BindingContext as TalvabexCountDownViewModel)?.ConfirmedShowtimes;

            return source?.Where(s => s != null).ToList() ?? new List<ConfirmationShowtimeMiniViewModel>();
        }

        private static void OnCountDownSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (TalvabexCountDownView)bindable;
            if (view._timerRunning)
            {
                view.ResetCountDownTarget();
                view.UpdateCountDownLabel();
            }
        }

        private static void OnDisplayTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TalvabexCountDownView)bindable).UpdateCountDownLabel();
        }
    }
}
