/*
 * Runs the flash card screen, taking its cards from Prepare. Continue and Skip end the flow the
 * same way. Each disables its own button, clears Settings.FirstLaunch and tells the rating manager
 * of a launch. It then records a completed or skipped event in Analytics and Tealium, reports
 * per-card view data and replaces the main page with MainViewModel. The per-card report closes any
 * card still being timed before measuring it, and catches its own errors so they never stop the
 * navigation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Services.Teal;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    [Preserve(AllMembers = true)]
    public class FlashCardsPageViewModel : TalvabexViewModel<FlashCardsPageViewModel.Parameter>
    {
        IRatingMgr _ratingMgr;
        /// <summary>
        /// Parsed once in the constructor from the rating manager's version string; new Version
        /// throws if that string is not a valid version.
        /// </summary>
        Version _currentAppVersion;
        public class Parameter
        {
            public List<FlashCardViewModel> FlashCardsToShow { get; set; }
        }

        /// <summary>
        /// Set by Prepare; if it is null, enumerating it in MeasureFlashCardsViewedEvent throws
        /// inside the try and is only logged.
        /// </summary>
        public List<FlashCardViewModel> FlashCards { get; set; }

        bool _continueButtonVisible;
        public bool ContinueButtonVisible
        {
            get { return _continueButtonVisible; }
            set { SetProperty(ref _continueButtonVisible, value); }
        }

        bool _continueButtonEnabled;
        public bool ContinueButtonEnabled
        {
            get { return _continueButtonEnabled; }
            set { SetProperty(ref _continueButtonEnabled, value); }
        }

        /// <summary>
        /// Skip starts visible and enabled, while Continue starts hidden and disabled from its
        /// false defaults.
        /// </summary>
        bool _skipButtonVisible = true;
        public bool SkipButtonVisible
        {
            get { return _skipButtonVisible; }
            set { SetProperty(ref _skipButtonVisible, value); }
        }

        bool _skipButtonEnabled = true;
        public bool SkipButtonEnabled
        {
            get { return _skipButtonEnabled; }
            set { SetProperty(ref _skipButtonEnabled, value); }
        }

        public ICommand ContinueButtonTappedCommand { get; protected set; }

        async Task ContinueButtonTappedHandler()
        {
            ContinueButtonEnabled = false;
            // Cleared on both Continue and Skip.
            Settings.FirstLaunch = false;

            _ratingMgr?.AppLaunched();

            Analytics.MeasureEvent(AnalyticsEventIds.FlashCardsCompleted);

            // Per-card events are sent before the summary Tealium event and before the page
            // changes.
            MeasureFlashCardsViewedEvent();
            Dictionary<string, object> tealiumEventParams = new Dictionary<string, object>();
            tealiumEventParams.SafeAdd("flashcard_interaction", "completed");
            TealiumService.TrackEvent("flashcard_completed", tealiumEventParams);
            await SetMainPage<MainViewModel>();
        }

        public string ContinueButtonText { get; } = "Got It";

        public ICommand SkipButtonTappedCommand { get; protected set; }

        async Task SkipButtonTappedHandler()
        {
            SkipButtonEnabled = false;
            Settings.FirstLaunch = false;

            _ratingMgr?.AppLaunched();

            Analytics.MeasureEvent(AnalyticsEventIds.FlashCardsSkipped);

            MeasureFlashCardsViewedEvent();
            Dictionary<string, object> tealiumEventParams = new Dictionary<string, object>();
            tealiumEventParams.SafeAdd("flashcard_interaction", "skipped");
            TealiumService.TrackEvent("flashcard_skipped", tealiumEventParams);
            await SetMainPage<MainViewModel>();
        }

        public string SkipButtonText { get; } = "Skip";

        public FlashCardsPageViewModel(ILifetimeScope scope, IRatingMgr ratingMgr) : base(scope)
        {
            _ratingMgr = ratingMgr;
            ContinueButtonTappedCommand = SetupAsyncCommand(ContinueButtonTappedHandler, false, true);
            SkipButtonTappedCommand = SetupAsyncCommand(SkipButtonTappedHandler, false, true);

            // Uses _ratingMgr without a null check here, unlike the handlers' ?. calls.
            _currentAppVersion = new Version(_ratingMgr.AppVersion);
        }

        public override void Prepare(Parameter parameter)
        {
            FlashCards = parameter.FlashCardsToShow;
        }

        /// <summary>
        /// Sends one Analytics event per card, viewed or not, and a Tealium event only for viewed
        /// cards.
        /// </summary>
        private void MeasureFlashCardsViewedEvent()
        {
            try
            {
                foreach (var card in FlashCards)
                {
                    //Build out the info we need to report...
                    Dictionary<string, string> analyticsMapping = new Dictionary<string, string>{
                        {AnalyticsFlashCardsParams.CardTitle, card.FlashCardTitle},
                        {AnalyticsFlashCardsParams.CardViewed, card.CardViewed.ToString()},
                        {AnalyticsFlashCardsParams.AppVersion, _currentAppVersion.ToString() }
                    };


                    // A card still on screen gets its end time now, so with a start 2.5 seconds
                    // ago TimeSpentViewingInMs yields 2500.
                    if(card.ViewedStartTime.HasValue && !card.ViewedEndTime.HasValue)
                    {
                        card.ViewedEndTime = DateTime.Now;
                    }

                    // Time spent is added only when both start and end times exist, which for
                    // cards never started means the key is absent.
                    if(card.TimeSpentViewingInMs.HasValue)
                        analyticsMapping.Add(AnalyticsFlashCardsParams.TimeSpentInMs, card.TimeSpentViewingInMs.HasValue ? card.TimeSpentViewingInMs.Value.ToString() : null);
                    
                    // CardViewed is sent as "True" or "False" from bool.ToString().
                    Analytics.MeasureEvent(AnalyticsEventIds.FlashCardViewed, analyticsMapping);

                    if (card.CardViewed)
                    {
                        //Build out the info we need to report... for Tealium...
                        Dictionary<string, object> flashCardViewedExtraVariables = new Dictionary<string, object>();
                        flashCardViewedExtraVariables.SafeAdd("flashcard_interaction", "viewed");
                        flashCardViewedExtraVariables.SafeAdd("card_title", card.FlashCardTitle);

                        TealiumService.TrackEvent("flashcard_viewed", flashCardViewedExtraVariables);
                    }
                }
            }
            catch (Exception e)
            {
                // Events already sent for earlier cards stay sent; the loop stops at the card that
                // failed.
                string msg = $"Error capturing Card Page Analytics: {Environment.NewLine}{e}";
                MobileApp.Instance.TraceWarn(nameof(FlashCardsPageViewModel), msg);
                Analytics.ReportException(e);
            }
        }
    }
}
