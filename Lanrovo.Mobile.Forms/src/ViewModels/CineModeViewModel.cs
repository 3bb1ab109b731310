/*
 * Runs one CineMode session on the device. Turning CineModeIsOn on, usually through the
 * ToggleCineMode command, starts a session: it stamps the start time, shows the in-session text,
 * raises CineModeStarted and logs an analytics event. Turning it off, or calling CancelCineMode
 * from outside, calls StopCineMode. That method works out the session length, picks a
 * CineModeResult by comparing it with RewardMinutes, logs analytics and raises CineModeStopped.
 * After the stop handlers run, the page switches to the Rewards tab if CineModeRewards holds
 * points or rewards. StopCineMode clears the timestamps and the on flag at the end, even when
 * building the result fails.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels.Extensions;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class CineModeViewModel : TalvabexViewModel
    {
        private static readonly string CineModeDescriptionText = "CineMode will dim your screen.Please silence your phone and stay in CineMode the duration of your movie to ensure the best experience for yourself and those around you.";
        private static readonly string CineModeCancelledText = "You turned off CineMode before the end of your movie. Next time, stay in CineMode for the duration of your movie to earn a reward.";
        private static readonly string CineModeIsOnText = "CineMode has dimmed your screen. Stay in CineMode for the duration of your movie to earn a reward.";
        private static readonly string CineModeAnsweredPhoneCallText = "CineMode has been cancelled because you answered a phone call while CineMode was active.";
        private static readonly string CineModeAppSwitchText = "CineMode has been cancelled because another app was used while CineMode was active.";
        private static readonly string CineModeVolumeTimeoutText = "CineMode has been cancelled because you increased the volume of your phone while CineMode was active.";

        private static readonly string CineModeOffButtonTitle = "Turn On CineMode";
        private static readonly string CineModeOnButtonTitle = "Turn Off CineMode";

        #region Events
        /// <summary>
        /// Both events are raised synchronously on the caller's thread, from StartCineMode and
        /// StopCineMode.
        /// </summary>
        public event EventHandler<CineModeStartedEventArgs> CineModeStarted;
        public event EventHandler<CineModeStoppedEventArgs> CineModeStopped;

        #endregion
        public string CineModeLogo
        {
            get
            {
                if (!CineModeIsOn)
                {
                    return "CineMode_Logo";
                }
                else
                {
                    return "CineMode_Logo_On";
                }
            }
        }
        
        private DateTime? _cineModeStartedTime;
        public DateTime? CineModeStartedTime
        {
            get
            {
                return _cineModeStartedTime;
            }
            protected set
            {
                // Nullable DateTime values compare by value, so assigning the same time again
                // raises nothing.
                if (Equals(_cineModeStartedTime, value))
                {
                    return;
                }

                _cineModeStartedTime = value;
                // The elapsed-minutes and minimum-time properties are computed from this value, so
                // they are notified whenever it changes.
                RaisePropertyChanged(nameof(CineModeElapsedMinutes));
                RaisePropertyChanged(nameof(MinTimeHasElapsed));
                RaisePropertyChanged(nameof(CineModeStartedTime));
            }
        }
        
        private DateTime? _cineModeStoppedTime;
        public DateTime? CineModeStoppedTime
        {
            get { return _cineModeStoppedTime; }
            protected set
            {
                if (Equals(_cineModeStoppedTime, value))
                {
                    return;
                }

                _cineModeStoppedTime = value;
                RaisePropertyChanged(nameof(CineModeStoppedTime));
            }
        }
        
        public int? CineModeElapsedMinutes
        {
            get
            {
                if (CineModeStartedTime != null)
                {
                    // Partial minutes are rounded up: a session started 10 minutes 30 seconds ago
                    // reads 11, and one started 5 seconds ago reads 1. The value is recomputed
                    // from the clock on each read, and nothing in this class raises a notice for
                    // it as time passes.
                    return (int)Math.Ceiling((DateTime.Now - (DateTime)CineModeStartedTime).TotalMinutes);
                }

                return null;
            }
        }
        
        public int RewardMinutes
        {
            get
            {
                // In IsXtcMode the threshold is fixed at 2 minutes; otherwise it comes from the
                // CineModeRewardTime app setting.
                if (MobileApp.Instance.AppEnvironment.IsXtcMode)
                {
                    return 2;
                }
                else
                {
                    return MobileApp.Instance.Settings.CineModeRewardTime;
                }
            }
        }
        
        public bool MinTimeHasElapsed
        {
            get
            {
                // This is false while no session is running. Otherwise, for example, 89 elapsed
                // minutes against a 90-minute threshold gives false, and 90 gives true.
                if (CineModeElapsedMinutes != null && CineModeElapsedMinutes >= RewardMinutes)
                {
                    return true;
                }

                return false;
            }
        }

        private string _cineModeTextToDisplay;
        public string CineModeTextToDisplay
        {
            get { return _cineModeTextToDisplay; }
            protected set
            {
                if (string.Equals(_cineModeTextToDisplay, value, StringComparison.Ordinal))
                {
                    return;
                }

                _cineModeTextToDisplay = value;
                RaisePropertyChanged(nameof(CineModeTextToDisplay));
            }
        }
        
        private float _lastKnownBrightness;
        public float LastKnownBrightness
        {
            get { return _lastKnownBrightness; }
            set
            {
                if (_lastKnownBrightness == value)
                {
                    return;
                }

                _lastKnownBrightness = value;
                RaisePropertyChanged(nameof(LastKnownBrightness));
            }
        }

        private CineModeRewards _cineModeRewards;
        public CineModeRewards CineModeRewards
        {
            get
            {
                return _cineModeRewards;
            }
            set
            {
                if (Equals(_cineModeRewards, value))
                {
                    return;
                }

                _cineModeRewards = value;
                RaisePropertyChanged(nameof(RewardsEarned));
                RaisePropertyChanged(nameof(CineModeRewards));
            }
        }

        private bool _cineModeIsOn;

        public bool CineModeIsOn
        {
            get { return _cineModeIsOn; }
            set
            {
                if (_cineModeIsOn == value)
                {
                    return;
                }

                if (value)
                {
                    // Rewards from a previous session are cleared first, so RewardsEarned cannot
                    // trigger the switch to the Rewards tab for the new session.
                    CineModeRewards = null;
                    StartCineMode();
                    // The flag is set only after StartCineMode returns, so CineModeStarted
                    // handlers still see CineModeIsOn as false.
                    _cineModeIsOn = true;

                
                    RaisePropertyChanged(nameof(CineModeIsOn));
                    RaisePropertyChanged(nameof(CineModeLogo));
                    
                }
                else
                {
                    // The off path does not write _cineModeIsOn here. StopCineMode resets it and
                    // raises the related notices in its finally block.
                    StopCineMode(CancelCineModeReason.UserCancelled);
                }
                RaisePropertyChanged(nameof(CineModeButtonTitle));
            }
        }

        public string CineModeButtonTitle
        {
            get
            {
                return CineModeIsOn ? CineModeOnButtonTitle : CineModeOffButtonTitle;
            }
        }

        public bool RewardsEarned
        {
            get
            {
                if (CineModeRewards != null)
                {
                    // Any positive points or at least one reward counts as earned. A null
                    // CineModeRewards counts as nothing earned.
                    if (CineModeRewards.LoyaltyPointsEarned > 0 || CineModeRewards.Rewards.Count > 0)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }
        
        public string GetCineModeDirections()
        {
            return CineModeDescriptionText;
        }
        
        public bool ShowSilenceImage
        {
            get
            {
                // The silence image is shown only when running on iOS.
                return Device.RuntimePlatform == Device.iOS;
            }
        }

        public CineModeViewModel(ILifetimeScope scope) : base(scope)
        {
            // Both commands are built once here. ToggleCineMode runs synchronously, while
            // ViewRewards is awaited.
            ToggleCineMode = SetupCommand(ToggleCineModelHandler);
            ViewRewards = SetupAsyncCommand(ViewRewardsHandler);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            Analytics.MeasureScreen(AnalyticsScreenNames.CineMode);
            // Each visit starts with the instruction text, which stays until a session begins.
            CineModeTextToDisplay = GetCineModeDirections();
        }

        #region ICommands

        private void StartCineMode()
        {
            CineModeStartedTime = DateTime.Now;
            CineModeStoppedTime = null;

            CineModeTextToDisplay = CineModeIsOnText;

            OnCineModeStarted(this, new CineModeStartedEventArgs((DateTime)CineModeStartedTime));
            var data = new Dictionary<string, string>();

            // Signed-in users are logged with their customer id, and everyone else is logged as
            // Guest.
            if (Account.Instance.IsLoggedIn)
            {
                data.Add("CustomerId", Account.Instance.Customer.Id.ToString());
            }
            else
            {
                data.Add("CustomerId", "Guest");
            }

            Analytics.MeasureEvent("CineMode", "Started", string.Empty, 0, data);
        }

        private void StopCineMode(CancelCineModeReason reason)
        {
            // Without a start time there is no session to stop, so nothing is logged, raised or
            // reset.
            if (CineModeStartedTime == null)
            {
                return;
            }

            CineModeStoppedTime = DateTime.Now;
            // This rounds up the same way as CineModeElapsedMinutes: 89 minutes 10 seconds becomes
            // 90, which with a RewardMinutes of 90 gives RewardEarned.
            var duration = (int)Math.Ceiling(((DateTime)CineModeStoppedTime - (DateTime)CineModeStartedTime).TotalMinutes);

            try
            {
                // The reward counts once the session reached the reward time; before that the
                // result follows who stopped it.
                var result = duration >= RewardMinutes ? CineModeResult.RewardEarned
                    : reason == CancelCineModeReason.UserCancelled ? CineModeResult.UserCancelled : CineModeResult.EventCancelled;
                // The reward list and the exception are left at their defaults on this path.
                var args = new CineModeStoppedEventArgs((DateTime)CineModeStartedTime, (DateTime)CineModeStoppedTime, reason, result);

                var data = new Dictionary<string, string>();
                if (Account.Instance.IsLoggedIn)
                {
                    data.Add("CustomerId", Account.Instance.Customer.Id.ToString());
                }
                else
                {
                    data.Add("CustomerId", "Guest");
                }

                data.Add("MinutesSpentInCineMode", duration.ToString());
                Analytics.MeasureEvent("CineMode", "No Reward Earned", string.Empty, duration, data);

                // The event is raised inside the try, so an exception thrown by a handler or by
                // the rewards navigation is caught below. It is then reported as a second
                // CineModeStopped with FailedWillNotRetry.
                OnCineModeStopped(this, args);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                // The instruction text is restored only on failure; the normal path leaves
                // CineModeTextToDisplay as it was.
                CineModeTextToDisplay = GetCineModeDirections();
                var errorArgs = new CineModeStoppedEventArgs((DateTime)CineModeStartedTime, (DateTime)CineModeStoppedTime, reason, CineModeResult.FailedWillNotRetry, null, ex);
                OnCineModeStopped(this, errorArgs);
            }
            finally
            {
                // These are cleared in every outcome, so the next start begins from a clean state.
                // _cineModeIsOn is written directly to bypass the CineModeIsOn setter, which would
                // otherwise call StopCineMode again.
                CineModeStartedTime = null;
                CineModeStoppedTime = null;
                _cineModeIsOn = false;
                RaisePropertyChanged(nameof(CineModeIsOn));
                RaisePropertyChanged(nameof(CineModeLogo));
                RaisePropertyChanged(nameof(CineModeButtonTitle));
            }
        }

        ICommand _toggleCineMode;
        public ICommand ToggleCineMode
        {
            get
            {
                return _toggleCineMode;
            }
            protected set
            {
                if (Equals(_toggleCineMode, value))
                {
                    return;
                }

                _toggleCineMode = value;
                RaisePropertyChanged(nameof(ToggleCineMode));
            }
        }

        private void ToggleCineModelHandler()
        {
            // This goes through the CineModeIsOn setter, so toggling runs the full start or stop
            // path.
            CineModeIsOn = !CineModeIsOn;
        }

        ICommand _viewRewards;
        public ICommand ViewRewards
        {
            get
            {
                return _viewRewards;
            }
            protected set
            {
                if (Equals(_viewRewards, value))
                {
                    return;
                }

                _viewRewards = value;
                RaisePropertyChanged(nameof(ViewRewards));
            }
        }

        private async Task ViewRewardsHandler()
        {
            // The main tab is switched first, and then the modal CineMode page is dismissed.
            SetActiveTab(Views.MainPageTab.Rewards);
            await DismissModal();
        }

        #endregion

        #region Listning events
        private void OnCineModeStarted(object sender, CineModeStartedEventArgs args)
        {
            // The null check skips raising the event when there are no subscribers.
            if (CineModeStarted != null)
                CineModeStarted(sender, args);
        }

        private void OnCineModeStopped(object sender, CineModeStoppedEventArgs args)
        {
            if (CineModeStopped != null)
                CineModeStopped(sender, args);

            // This is read after the stop handlers return, so it reflects CineModeRewards at that
            // point. When points or rewards are present, the ViewRewards command runs to show
            // them.
            if (RewardsEarned)
                ViewRewards.Execute(null);
        }

        public void CancelCineMode(CancelCineModeReason reason)
        {
            // This does nothing when no session is on, so outside callers need not check the state
            // first.
            if (CineModeIsOn)
            {
                StopCineMode(reason);
            }
        }
        #endregion
    }
}
