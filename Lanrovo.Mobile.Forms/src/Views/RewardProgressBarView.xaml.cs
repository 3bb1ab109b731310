/*
 * Draws a horizontal loyalty rewards bar with one ProgressBar per grid column, alternating
 * stretchable range segments with narrow milestone columns that hold a reward's off/on images and
 * its required-points label. The view model's PropertyChanged events drive two phases. When the
 * reward list arrives, the grid and segment list are rebuilt. When ReadyToAnimate turns true,
 * segments fill or drain toward PointsAvailable. Segment state lives in _progressBarsList, whose
 * index equals the grid column, so a rebuild must come before any animation. Both phases are
 * posted to the main thread, and the last animated point total is kept to choose the direction of
 * the next animation.
 */
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Xamarin.Essentials.MainThread;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardProgressBarView : TalvabexContentView<RewardProgressBarViewModel>
    {
        /// <summary>
        /// Animation lengths are in milliseconds, as passed to ProgressTo and ScaleTo.
        /// </summary>
        const int PROGBAR_ANIMATION_SPEED = 200;
        const int MILESTONE_ANIMATION_SPEED = 500;
        const double MILESTONE_SCALE_FACTOR = 1.5;
        const string PROGRESSBAR_COLOR = "DD0000";
        /// <summary>
        /// Point total reached by the last animation; it starts at 0, so the first animation with a
        /// positive total runs as an increase.
        /// </summary>
        int _previousPointTotal;
        /// <summary>
        /// Snapshot of PointsAvailable taken at the start of an animation, so the segment loops and
        /// the fraction calculation all use one value.
        /// </summary>
        int _currentPointTotal;
        bool _positiveProgress;
        /// <summary>
        /// Replaced with a new Grid on every rebuild; the old one is dropped when ProgressStack is
        /// cleared.
        /// </summary>
        Grid _progressGrid = new Grid();
        /// <summary>
        /// One entry per grid column, in column order: even indexes are range segments and odd
        /// indexes are milestones.
        /// </summary>
        readonly List<ProgressSegment> _progressBarsList = new List<ProgressSegment>();
        public RewardProgressBarView()
        {
            InitializeComponent();
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext != null)
            {
                ViewModel = BindingContext as RewardProgressBarViewModel;
                if (ViewModel != null)
                {
                    // The handler is attached on each non-null binding context change that casts
                    // to the view model.
                    ViewModel.PropertyChanged += VM_PropertyChanged;
                    // A segment list that is still empty always counts as needing an update, so
                    // the first binding builds the bar.
                    if (UpdateNeeded())
                    {
                        CreateRewardsProgressBar();
                    }
                }
            }
        }
        private void VM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ProgressRewards")
            {
                // An empty reward list never triggers a rebuild from this event; the existing bar
                // stays in place.
                if (ViewModel.ProgressRewards.Count > 0)
                {
                    if (UpdateNeeded())
                    {
                        CreateRewardsProgressBar();
                        // After a rebuild the new segments all start at zero, and they fill only
                        // on a later ReadyToAnimate change.
                        return;
                    }
                }
            }
            else if (e.PropertyName == "ReadyToAnimate")
            {
                if (ViewModel.ReadyToAnimate)
                {
                    UpdateProgressBar();
                }
                else
                {
                    // Turning ReadyToAnimate off resets the bar, so the next true value animates
                    // from empty again.
                    SetAllProgressZero();
                }
            }
        }
        /// <summary>
        /// Returns false only when segments already exist, the reward list is empty and the points
        /// have not changed since the last animation.
        /// </summary>
        bool UpdateNeeded()
        {
            if (_progressBarsList.Count == 0)
                return true;

            if (ViewModel.ProgressRewards.Count > 0)
                return true;

            if (_previousPointTotal != ViewModel.PointsAvailable)
                return true;

            return false;
        }
        void UpdateProgressBar()
        {
            BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Equal totals count as positive, so an unchanged total replays the increase
                    // sweep from the first segment.
                    _positiveProgress = _previousPointTotal <= ViewModel.PointsAvailable;
                    _currentPointTotal = ViewModel.PointsAvailable;
                    // A total of zero or less skips animation and resets every bar and milestone
                    // image at once.
                    if (ViewModel.PointsAvailable > 0)
                    {
                        if (_positiveProgress)
                            await IncreaseProgress();
                        else
                            await DecreaseProgress();
                    }
                    else
                    {
                        SetAllProgressZero();
                    }
                    // Recorded only after the awaited animation finishes, so the next call
                    // compares against the total that was actually drawn.
                    _previousPointTotal = _currentPointTotal;
                }
                catch (Exception e)
                {
                    MobileApp.Instance.LogException(e);
                }
            });
        }
        /// <summary>
        /// Walks segments from right to left so the bar appears to drain toward the start. Segments
        /// starting above the new total are zeroed at once, and the rest animate to their computed
        /// fraction.
        /// </summary>
        async Task DecreaseProgress()
        {
            try
            {
                for (int i = _progressBarsList.Count - 1; i >= 0; i--)
                {
                    if (_progressBarsList[i].LowValue > _currentPointTotal)
                    {
                        _progressBarsList[i].ProgressBar.Progress = 0;
                    }
                    else if (_progressBarsList[i].HighValue > 0)
                    {
                        float currentProg = CalculateSegmentProgressPercentage(i);
                        await _progressBarsList[i].ProgressBar.ProgressTo(currentProg, PROGBAR_ANIMATION_SPEED, Easing.Linear);
                    }
                    // A milestone is lit only when the total is strictly above its required
                    // points.
                    if (_progressBarsList[i].IsMileStoneSegment)
                    {
                        bool isOn = (_progressBarsList[i].LowValue < _currentPointTotal);
                        _progressBarsList[i].RewardImageOff.IsVisible = !isOn;
                        _progressBarsList[i].RewardImageOn.IsVisible = isOn;
                    }
                }
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }
        /// <summary>
        /// Scales both reward images up together and swaps which one is visible at the largest
        /// size. It then scales both back to normal, so the off image appears to turn into the on
        /// image.
        /// </summary>
        async Task AnimateMileStone(int i)
        {
            await Task.WhenAll(
                _progressBarsList[i].RewardImageOff.ScaleTo(MILESTONE_SCALE_FACTOR, MILESTONE_ANIMATION_SPEED, Easing.CubicInOut),
                _progressBarsList[i].RewardImageOn.ScaleTo(MILESTONE_SCALE_FACTOR, MILESTONE_ANIMATION_SPEED));
            _progressBarsList[i].RewardImageOn.IsVisible = true;
            _progressBarsList[i].RewardImageOff.IsVisible = false;

            await Task.WhenAll(
                _progressBarsList[i].RewardImageOff.ScaleTo(1, MILESTONE_ANIMATION_SPEED),
                _progressBarsList[i].RewardImageOn.ScaleTo(1, MILESTONE_ANIMATION_SPEED, Easing.CubicIn));
        }
        /// <summary>
        /// Walks segments left to right, awaiting each animation, so the fill sweeps across in
        /// order. With milestones at 100 and 250 and a total of 175, segments 0 and 1 fill
        /// (milestone 1 also animates), segment 2 reaches 0.5, and segments 3 and 4 are untouched.
        /// </summary>
        async Task IncreaseProgress()
        {
            try
            {
                for (int i = 0; i < _progressBarsList.Count; i++)
                {
                    if (_progressBarsList[i].HighValue <= _currentPointTotal)
                    {
                        // Milestone columns have no range to animate, so the bar is filled
                        // instantly and the image animation provides the motion.
                        if (_progressBarsList[i].IsMileStoneSegment)
                        {
                            _progressBarsList[i].ProgressBar.Progress = 1;
                            await AnimateMileStone(i);
                        }
                        else
                        {
                            await _progressBarsList[i].ProgressBar.ProgressTo(1, PROGBAR_ANIMATION_SPEED, Easing.Linear);
                        }
                    }
                    else if ((_progressBarsList[i].HighValue > 0) && (_progressBarsList[i].LowValue < _currentPointTotal))
                    {
                        float currentProg = CalculateSegmentProgressPercentage(i);
                        await _progressBarsList[i].ProgressBar.ProgressTo(currentProg, PROGBAR_ANIMATION_SPEED, Easing.Linear);
                    }
                }
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }
        /// <summary>
        /// Returns the position of the current total within the segment as (total - LowValue) /
        /// (HighValue - LowValue). For range 101–249 and a total of 175, this gives 74 / 148 = 0.5.
        /// </summary>
        float CalculateSegmentProgressPercentage(int i)
        {
            int p = _currentPointTotal - _progressBarsList[i].LowValue;
            int m = _progressBarsList[i].HighValue - _progressBarsList[i].LowValue;
            return ((float)p / (float)m);
        }
        void SetAllProgressZero()
        {
            for (int i = _progressBarsList.Count - 1; i >= 0; i--)
            {
                _progressBarsList[i].ProgressBar.Progress = 0;
                if (_progressBarsList[i].IsMileStoneSegment)
                {
                    _progressBarsList[i].RewardImageOff.IsVisible = true;
                    _progressBarsList[i].RewardImageOn.IsVisible = false;
                }
            }
        }
        /// <summary>
        /// Rebuilds the grid on the main thread. SetupGrid must run first, because
        /// CreateRewardMilestones indexes into the segment list it creates.
        /// </summary>
        void CreateRewardsProgressBar()
        {
            BeginInvokeOnMainThread(() =>
            {
                SetupGrid();
                CreateRewardMilestones();
            });
        }
        /// <summary>
        /// Assigns point ranges and reward images column by column. With rewards at 100 and 250,
        /// the segments become 1–99, 100, 101–249, 250 and 251–1250. Each reward fills an odd
        /// column, and prevHigh carries the previous reward's points forward.
        /// </summary>
        void CreateRewardMilestones()
        {
            int prevHigh = 0;
            int gridCol = 1;
            foreach (LoyaltyCustomerRewardMini reward in ViewModel.ProgressRewards)
            {
                var rewardOffImage = new Image();
                var rewardOnImage = new Image();

                rewardOffImage.IsVisible = true;
                rewardOffImage.HorizontalOptions = LayoutOptions.Center;
                rewardOffImage.WidthRequest = 50;
                rewardOffImage.HeightRequest = 50;

                rewardOnImage.HorizontalOptions = LayoutOptions.Center;
                rewardOnImage.IsVisible = false;
                rewardOnImage.WidthRequest = 50;
                rewardOnImage.HeightRequest = 50;
                SetRewardTypeImages(reward.Type, rewardOffImage, rewardOnImage);

                var tapGestureRecognizer = new TapGestureRecognizer();
                // The command path is resolved against the binding context the recognizer
                // inherits, and the tapped reward is passed as its parameter. The same recognizer
                // serves both images.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "RewardSelected");
                tapGestureRecognizer.CommandParameter = reward;
                rewardOffImage.GestureRecognizers.Add(tapGestureRecognizer);
                rewardOnImage.GestureRecognizers.Add(tapGestureRecognizer);

                _progressGrid.Children.Add(rewardOffImage, gridCol, 0);
                _progressGrid.Children.Add(rewardOnImage, gridCol, 0);

                // The "#0" format prints the points as a whole number with at least one digit.
                var lableRewardPoints = new Label { Text = reward.RequiredPoints.ToString("#0") };
                lableRewardPoints.HorizontalOptions = LayoutOptions.Center;
                lableRewardPoints.SetDynamicResource(StyleProperty, "loyaltyTinyTextStyle");
                _progressGrid.Children.Add(lableRewardPoints, gridCol, 1);

                UpdateSegmentRanges(gridCol, prevHigh, reward.RequiredPoints);
                _progressBarsList[gridCol].IsMileStoneSegment = true;
                _progressBarsList[gridCol].RewardImageOff = rewardOffImage;
                _progressBarsList[gridCol].RewardImageOn = rewardOnImage;
                _progressBarsList[gridCol].Reward = reward;

                prevHigh = reward.RequiredPoints;
                gridCol += 2;
            }
            // The final range segment runs from just past the last reward to 1000 points beyond
            // it. With no rewards, the single segment covers 1–1000.
            int last = _progressBarsList.Count - 1;
            _progressBarsList[last].LowValue = prevHigh + 1;
            _progressBarsList[last].HighValue = (prevHigh + 1000);
        }
        /// <summary>
        /// Sets the range segment before milestone column i to end one point below the reward, and
        /// pins the milestone column itself to exactly the required points.
        /// </summary>
        void UpdateSegmentRanges(int i, int prevHigh, int requiredPoints)
        {
            _progressBarsList[i - 1].LowValue = prevHigh + 1;
            _progressBarsList[i - 1].HighValue = requiredPoints - 1;
            _progressBarsList[i].LowValue = requiredPoints;
            _progressBarsList[i].HighValue = requiredPoints;
        }
        /// <summary>
        /// Builds 2N+1 columns for N rewards, with star-width range columns at even indexes and
        /// auto-width milestone columns at odd indexes. Each column gets a zeroed ProgressBar in
        /// row 0. Gesture commands are cleared first, while the list still holds the old
        /// milestones, and the list is cleared after that.
        /// </summary>
        void SetupGrid()
        {
            UnSubscribeGesters();
            _progressGrid = new Grid();
            _progressGrid.ColumnSpacing = 0;
            _progressGrid.RowSpacing = 10;
            _progressGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            _progressBarsList.Clear();
            int numPoints = ViewModel.ProgressRewards.Count;
            int numSegments = (numPoints + (numPoints + 1));
            for (int i = 0; i < numSegments; i++)
            {
                if (i == 0 || i % 2 == 0)
                {
                    _progressGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                }
                else
                {
                    _progressGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                }
                var progressBarControl = CreateProgressBarControl();
                _progressGrid.Children.Add(progressBarControl, i, 0);

                ProgressSegment seg = new ProgressSegment();
                seg.ProgressBar = progressBarControl;
                seg.IsMileStoneSegment = false;
                _progressBarsList.Add(seg);
            }
            // Swaps the new grid into the XAML container, replacing the previous bar.
            ProgressStack.Children.Clear();
            ProgressStack.Children.Add(_progressGrid);
        }
        /// <summary>
        /// Clears the Command value on every tap recognizer of the current milestone images, so the
        /// old images no longer carry a command.
        /// </summary>
        void UnSubscribeGesters()
        {
            if (_progressBarsList != null)
            {
                foreach (ProgressSegment seg in _progressBarsList)
                {
                    if (seg.IsMileStoneSegment)
                    {
                        foreach (IGestureRecognizer gesture in seg.RewardImageOn.GestureRecognizers)
                        {
                            if (gesture is TapGestureRecognizer)
                            {
                                (gesture as TapGestureRecognizer).ClearValue(TapGestureRecognizer.CommandProperty);
                            }
                        }
                        foreach (IGestureRecognizer gesture in seg.RewardImageOff.GestureRecognizers)
                        {
                            if (gesture is TapGestureRecognizer)
                            {
                                (gesture as TapGestureRecognizer).ClearValue(TapGestureRecognizer.CommandProperty);
                            }
                        }
                    }
                }
            }
        }
        ProgressBar CreateProgressBarControl()
        {
            return new ProgressBar { Progress = 0, ProgressColor = Color.FromHex(PROGRESSBAR_COLOR), VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Fill };
        }
        /// <summary>
        /// Reward types other than the three handled here leave both image sources unset.
        /// </summary>
        private void SetRewardTypeImages(RewardType rewardType, Image offImage, Image onImage)
        {
            switch (rewardType)
            {
                case RewardType.Concession:
                    offImage.SetDynamicResource(Image.SourceProperty, "progress_bar_concession_off");
                    onImage.SetDynamicResource(Image.SourceProperty, "progress_bar_concession_on");
                    break;
                case RewardType.Ticket:
                    offImage.SetDynamicResource(Image.SourceProperty, "progress_bar_movieticket_off");
                    onImage.SetDynamicResource(Image.SourceProperty, "progress_bar_movieticket_on");
                    break;
                case RewardType.Xtreme:
                    offImage.SetDynamicResource(Image.SourceProperty, "progress_bar_xd_off");
                    onImage.SetDynamicResource(Image.SourceProperty, "progress_bar_xd_on");
                    break;
                default:
                    break;
            }
        }
    }
}
