/*
 * Backs a screen for sharing several showtimes of one movie at one theater. The constructor wraps
 * each given StartTimeViewModel's Showtime in an unchecked ShowtimeShareItemViewModel. The "all"
 * checkbox command copies IsAllChecked onto every row. This flow is one-way: ticking rows one by
 * one never updates IsAllChecked. ShowDate labels the screen with the date last stored in
 * MobileApp.Instance.SelectedDate by the date selector.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Plugin.Calendars.Abstractions;
using Plugin.Fingerprint;
using Xamarin.Forms;
using CommunityToolkit.Mvvm.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ShowtimesShareViewModel : TalvabexViewModel
    {
        private List<StartTimeViewModel> _startTimes;
        public BasicTheater Theater
        {
            get { return _theater; }
            set { SetProperty(ref _theater, value); }
        }

        public BasicMovie Movie
        {
            get { return _movie; }
            set { SetProperty(ref _movie, value); }
        }

        public List<ShowtimeShareItemViewModel> SellableStartTimes
        {
            get { return _sellableStartTimes; }
            set
            {
                SetProperty(ref _sellableStartTimes, value);
            }
        }

        public bool IsAllChecked
        {
            get
            {
                return _isAllChecked;
            }
            set
            {
                SetProperty(ref _isAllChecked, value);
            }
        }

        public ICommand AllCheckBoxChangedCommand { get; protected set; }

        /// <summary>
        /// Reads IsAllChecked at the moment the command runs, so the checkbox binding must write
        /// the new value before the command is invoked.
        /// </summary>
        private void AllCheckBoxChangedHandler()
        {
            foreach (var startTime in SellableStartTimes)
                startTime.IsChecked = IsAllChecked;
        }

        public string ShowDate
        {
            // Gives the full weekday name, the full month name and the day number without padding,
            // formatted with the current culture.
            get { return MobileApp.Instance.SelectedDate.ToString("dddd, MMMM d"); }
        }

        private List<ShowtimeShareItemViewModel> _sellableStartTimes;
        private BasicTheater _theater;
        private BasicMovie _movie;
        private bool _isAllChecked;

        public ShowtimesShareViewModel(ILifetimeScope scope, BasicTheater theater, BasicMovie movie, List<StartTimeViewModel> startTimes) : base(scope)
        {
            Theater = theater;
            Movie = movie;
            AllCheckBoxChangedCommand = SetupCommand(AllCheckBoxChangedHandler);
            _startTimes = startTimes;
            // startTimes must not be null because Select runs on it at once. Each row starts
            // unchecked, which matches the initial false of IsAllChecked.
            SellableStartTimes = _startTimes.Select(startTimeVm => new ShowtimeShareItemViewModel(Scope, movie, theater, startTimeVm.Showtime)).ToList();
        }
    }
}
