/*
 * Turns a SubscriptionTier into two progress lanes, tickets and visits, and exposes the figures of
 * the selected lane as bindable properties. The constructor builds the lanes through
 * SetProperties, which also picks the starting tab. UpdateProgressValues then copies the selected
 * lane's numbers into the bound properties and derives the bar fractions. Setting SelectedTab
 * reruns that copy, so the view switches lanes just by changing the tab number. One command opens
 * a more-info page from app settings; the other opens the web view model with the current tab.
 */
using System;
using Autofac;
using System.Threading.Tasks;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MovieRewardsTierProgressViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Default header, kept when no tier is passed; SetProperties overwrites it with the tier's
        /// header.
        /// </summary>
        string _viewHeader = "Two ways to earn Movie Club Platinum status";
        string _lane1TabTitle;
        string _lane2TabTitle;
        /// <summary>
        /// Tab numbers match TierLaneProgress.LaneType: 1 is the tickets lane, 2 the visits lane.
        /// </summary>
        int _selectedTab = 1;
        int _remainingItemsCount;
        int _currentItemsCount;
        int _pendingItemsCount;
        int _totalItemsRequired;
        float _currentProgress;
        float _pendingProgress;
        string _remainingText;

        TierBenefits _benefits = new TierBenefits();
        ObservableCollection<TierBenefits> _benefitItems = new ObservableCollection<TierBenefits>();

        string _ctaText;
        string _viewDetailsText;
        string _tierPendingMessage;

        /// <summary>
        /// Filled only by SetProperties; while it is empty, UpdateProgressValues finds no lane and
        /// leaves the bound values as they are.
        /// </summary>
        List<TierLaneProgress> _tierProgressList = new List<TierLaneProgress>();

        public string ViewHeader
        {
            get { return _viewHeader; }
            set { SetProperty(ref _viewHeader, value); }
        }

        public int SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                SetProperty(ref _selectedTab, value);
                // Lane values are refreshed on every set, because this call does not depend on
                // whether the tab number changed.
                UpdateProgressValues();
            }
        }

        public string Lane1TabTitle
        {
            get { return _lane1TabTitle; }
            set { SetProperty(ref _lane1TabTitle, value); }
        }

        public string Lane2TabTitle
        {
            get { return _lane2TabTitle; }
            set { SetProperty(ref _lane2TabTitle, value); }
        }

        public int RemainingItemsCount
        {
            get { return _remainingItemsCount; }
            set { SetProperty(ref _remainingItemsCount, value); }
        }

        public int CurrentItemsCount
        {
            get { return _currentItemsCount; }
            set { SetProperty(ref _currentItemsCount, value); }
        }

        public int PendingItemsCount
        {
            get { return _pendingItemsCount; }
            set { SetProperty(ref _pendingItemsCount, value); }
        }

        public int TotalItemsRequired
        {
            get { return _totalItemsRequired; }
            set { SetProperty(ref _totalItemsRequired, value); }
        }

        public float CurrentProgress
        {
            get { return _currentProgress; }
            set { SetProperty(ref _currentProgress, value); }
        }

        public float PendingProgress
        {
            get { return _pendingProgress; }
            set { SetProperty(ref _pendingProgress, value); }
        }

        public string RemainingText
        {
            get { return _remainingText; }
            set { SetProperty(ref _remainingText, value); }
        }

        public TierBenefits Benefits
        {
            get { return _benefits; }
            set { SetProperty(ref _benefits, value); }
        }

        public ObservableCollection<TierBenefits> BenefitItems
        {
            get { return _benefitItems; }
            set { SetProperty(ref _benefitItems, value); }
        }

        public string CTA_Text
        {
            get { return _ctaText; }
            set { SetProperty(ref _ctaText, value); }
        }

        public string ViewDetailsText
        {
            get { return _viewDetailsText; }
            set { SetProperty(ref _viewDetailsText, value); }
        }

        public string TierPendingMessage
        {
            get { return _tierPendingMessage; }
            set
            {
                SetProperty(ref _tierPendingMessage, value);

                // ShowTierPendingMessage is derived from this field, so its change must be
                // announced here for bindings to read it again.
                RaisePropertyChanged(nameof(ShowTierPendingMessage));
            }
        }

        public bool ShowTierPendingMessage
        {
            get
            {
                return !string.IsNullOrEmpty(_tierPendingMessage);
            }
        }

        public bool ShowTierProgressWebView
        {
            get
            {
                // Read from app settings on each access; no change notification is raised for it.
                return MobileApp.Instance.Settings.EnableTierProgressWebView;
            }
        }

        public MovieRewardsTierProgressViewModel(ILifetimeScope scope, SubscriptionTier tier) : base(scope)
        {
            // Called on BenefitItems before SetProperties clears and fills it.
            MakeThreadSafe(BenefitItems);

            // With a null tier the lane list stays empty and the header keeps its default.
            if (tier != null)
            {
                SetProperties(tier);
            }

            // SetProperties has already triggered this through SelectedTab; with a null tier this
            // call finds no lane and changes nothing.
            UpdateProgressValues();

            CTA_Text = "Learn More";
            ViewDetailsText = "View Details";

            LearnMoreCommand = SetupAsyncCommand(LearnMore);
            ViewDetailsCommand = SetupAsyncCommand(ViewDetails);
        }

        public ICommand LearnMoreCommand { get; }

        async Task LearnMore()
        {
            var parameters = new BasicWebViewModel.Parameters { WebUrl = MobileApp.Instance.Settings.McpMoreInfoURL };
            await Navigate<BasicWebViewModel, BasicWebViewModel.Parameters>(parameters);
        }

        public ICommand ViewDetailsCommand { get; }

        /// <summary>
        /// Passes the current tab so the web view opens on the same lane.
        /// </summary>
        async Task ViewDetails()
        {
            var parameters = new MovieRewardsTierProgressWebViewModel.Parameters { SelectedTab = SelectedTab };
            await Navigate<MovieRewardsTierProgressWebViewModel, MovieRewardsTierProgressWebViewModel.Parameters>(parameters);
        }

        /// <summary>
        /// Rebuilds both lanes from the tier, clearing the list first so a repeated call does not
        /// add duplicates.
        /// </summary>
        void SetProperties(SubscriptionTier tier)
        {
            ViewHeader = tier.SubscriptionTierHeader;

            _tierProgressList.Clear();

            // PendingAmount is cumulative, current plus pending, so the pending bar extends past
            // the current one: 3 current and 2 pending gives 5.
            _tierProgressList.Add(new TierLaneProgress
            {
                LaneType = 1,
                LaneTitle = "Tickets",
                CurrentAmount = tier.TicketsCurrentProgressCount,
                PendingAmount = tier.TicketsCurrentProgressCount + tier.TicketsPendingCount,
                TotalAmountRequired = tier.TicketsThreshold,
                RemainingText = tier.TicketsRemainingStatusMessage,
                PendingMessage = tier.TicketsPendingMessage
            });

            _tierProgressList.Add(new TierLaneProgress
            {
                LaneType = 2,
                LaneTitle = "Visits",
                CurrentAmount = tier.VisitsCurrentProgressCount,
                PendingAmount = tier.VisitsCurrentProgressCount + tier.VisitsPendingCount,
                TotalAmountRequired = tier.VisitsThreshold,
                RemainingText = tier.VisitsRemainingStatusMessage,
                PendingMessage = tier.VisitsPendingMessage
            });

            // Titles are read by index, so they rely on the tickets lane being added first.
            Lane1TabTitle = _tierProgressList[0].LaneTitle;
            Lane2TabTitle = _tierProgressList[1].LaneTitle;

            Benefits = new TierBenefits
            {
                Title = tier.SubscriptionTierBenefitsHeader,
                CurrentSubscriptionBenefits = tier.SubscriptionTierBenefits
            };

            // BenefitItems ends up holding a single entry, the Benefits object built above.
            BenefitItems.Clear();
            BenefitItems.Add(Benefits);

            // Each lane's completion fraction; a zero or negative threshold counts as 0 instead of
            // dividing. For example, tickets 4 of 10 gives 0.4 and visits 3 of 5 gives 0.6.
            float TicketsProgress = tier.TicketsThreshold > 0 ? (float)tier.TicketsCurrentProgressCount / tier.TicketsThreshold : 0;
            float VisitsProgress = tier.VisitsThreshold > 0 ? (float)tier.VisitsCurrentProgressCount / tier.VisitsThreshold : 0;

            // Ties, including both 0, select tickets; otherwise the lane further along is shown,
            // so 0.4 against 0.6 selects tab 2. Setting SelectedTab also runs
            // UpdateProgressValues.
            if (TicketsProgress == VisitsProgress)
            {
                SelectedTab = 1;
            }
            else
            {
                SelectedTab = TicketsProgress < VisitsProgress ? 2 : 1;
            }
        }

        /// <summary>
        /// Copies the lane whose LaneType equals SelectedTab into the bound properties; a tab
        /// number with no matching lane leaves every value unchanged.
        /// </summary>
        void UpdateProgressValues()
        {
            var laneData = _tierProgressList.Find(x => x.LaneType == SelectedTab);

            if (laneData != null)
            {
                TotalItemsRequired = laneData.TotalAmountRequired;
                CurrentItemsCount = laneData.CurrentAmount;
                PendingItemsCount = laneData.PendingAmount;
                RemainingText = laneData.RemainingText;
                TierPendingMessage = laneData.PendingMessage;

                // Clamped at 0 so a lane past its threshold shows nothing remaining: 12 of 10
                // gives -2, shown as 0.
                RemainingItemsCount = TotalItemsRequired - CurrentItemsCount;

                if (RemainingItemsCount < 0)
                {
                    RemainingItemsCount = 0;
                }

                // Fractions are capped at 1: current 4, pending 7, required 10 gives 0.4 and 0.7,
                // while pending 12 gives 1. A non-positive threshold sets both to 0 rather than
                // dividing.
                if (TotalItemsRequired > 0)
                {
                    CurrentProgress = CurrentItemsCount >= TotalItemsRequired ? 1 : (float)CurrentItemsCount / TotalItemsRequired;
                    PendingProgress = PendingItemsCount >= TotalItemsRequired ? 1 : (float)PendingItemsCount / TotalItemsRequired;
                }
                else
                {
                    CurrentProgress = 0;
                    PendingProgress = 0;
                }
            }
        }
    }

    /// <summary>
    /// Data for one lane; LaneType is matched against SelectedTab, and PendingAmount already
    /// includes CurrentAmount.
    /// </summary>
    public class TierLaneProgress
    {
        public int LaneType { get; set; }

        public string LaneTitle { get; set; }

        public int TotalAmountRequired { get; set; }

        public int CurrentAmount { get; set; }

        public int PendingAmount { get; set; }

        public string RemainingText { get; set; }

        public string PendingMessage { get; set; }
    }

    /// <summary>
    /// The constructor gives a default instance, like the field initializer's, a non-null empty
    /// list; SetProperties replaces the list with the tier's list as given.
    /// </summary>
    public class TierBenefits
    {
        public string Title { get; set; }

        public List<string> CurrentSubscriptionBenefits { get; set; }

        public TierBenefits()
        {
            CurrentSubscriptionBenefits = new List<string>();
        }
    }
}
