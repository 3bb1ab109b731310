/*
 * Builds and runs a horizontal strip of selectable show dates, plus an hour strip for showtimes,
 * on top of ShowDateSelectorViewModel. Populate turns ViewModel.ShowDates into tappable columns. A
 * tap writes ViewModel.SelectedDate, and its PropertyChanged notification comes back through
 * OnViewModelPropertyChanged so SetSelectedShowDate can restyle the columns. The ShowDate property
 * is a shared cursor: DayOfWeekText and DateText are computed from whatever it holds, so Populate
 * and SetSelectedShowDate set it before reading them. Messenger registrations made in both
 * constructors let other parts of the app change the selected date, show or hide the hour strip,
 * and highlight a chosen hour.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using CommunityToolkit.Mvvm.Messaging;

using Xamarin.Essentials;
using Xamarin.Forms;

using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class ShowDateSelectorView : TalvabexContentView<ShowDateSelectorViewModel>
    {
        /// <summary>
        /// Cursor date read by IsToday, DayOfWeekText and DateText; Populate and
        /// SetSelectedShowDate overwrite it before using those properties, so between calls it
        /// holds whatever the last of them set.
        /// </summary>
        public DateTime ShowDate { get; set; }
        public bool ShouldDisplayMonth { get; set; }

        bool ShowLocationSearchControls;
        bool ShowSortModeControls;
        /// <summary>
        /// Created anew by each Populate call and inserted as the third child of dateGrid; it is
        /// null until the first Populate, which is why SyncScrollPositions checks the other
        /// selector's copy.
        /// </summary>
        private TalvabexScrollView DateScrollView;
        bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
            }
        }

        /// <summary>
        /// True only when ShowDate falls on today's calendar date and the IsLateNightWindow
        /// extension reports false for it.
        /// </summary>
        public bool IsToday
        {
            get { return ShowDate.Date == DateTime.Today && !ShowDate.IsLateNightWindow(); }
        }

        public string DayOfWeekText
        {
            // Gives "Today" for a today date, otherwise the abbreviated weekday name in the
            // current culture, such as "Fri".
            get { return (IsToday) ? "Today" : ShowDate.ToString("ddd"); }
        }

        public string DateText
        {
            // Month and day without leading zeros, joined by the current culture's date separator,
            // so March 7 gives "3/7" where that separator is a slash; today gives an empty string,
            // which is what the hidden date label of the today column holds.
            get { return (IsToday) ? string.Empty : ShowDate.ToString("M/%d"); }
        }

        /// <summary>
        /// Defaults to true; each of the three places that call Populate does so only while this is
        /// true.
        /// </summary>
        public static readonly BindableProperty ShowScheduleProperty =
            BindableProperty.Create("ShowMovieSchedule", typeof(bool), typeof(ShowDateSelectorView), true, BindingMode.OneWay);

        public bool ShowSchedule
        {
            get { return (bool)GetValue(ShowScheduleProperty); }
            set { SetValue(ShowScheduleProperty, value); }
        }

        /// <summary>
        /// Shows location search and hides sort mode controls by default; the four messenger
        /// registrations are the same as in the other constructor.
        /// </summary>
        public ShowDateSelectorView()
        {
            InitializeComponent();

            ShowLocationSearchControls = true;
            ShowSortModeControls = false;

            // WeakReferenceMessenger holds the recipient weakly, so these registrations don't keep
            // the view alive; the handlers run whenever another part of the app sends these
            // messages.
            WeakReferenceMessenger.Default.Register<AdvancedShowtimesChangedMessage>(this, UpdateShowtimeSelected);
            WeakReferenceMessenger.Default.Register<ShowtimesSortOrderMessage>(this, OnShowtimesSortOrderChanged);
            WeakReferenceMessenger.Default.Register<MovieSortOrderMessage>(this, OnMovieSortOrderChanged);

            WeakReferenceMessenger.Default.Register<FindMovieForShowtimeMessage>(this, OnTimeSelected);
        }

        public ShowDateSelectorView(bool showLocateSearch, bool showSortMode)
        {
            InitializeComponent();

            ShowLocationSearchControls = showLocateSearch;
            ShowSortModeControls = showSortMode;

            WeakReferenceMessenger.Default.Register<AdvancedShowtimesChangedMessage>(this, UpdateShowtimeSelected);
            WeakReferenceMessenger.Default.Register<ShowtimesSortOrderMessage>(this, OnShowtimesSortOrderChanged);
            WeakReferenceMessenger.Default.Register<MovieSortOrderMessage>(this, OnMovieSortOrderChanged);

            WeakReferenceMessenger.Default.Register<FindMovieForShowtimeMessage>(this, OnTimeSelected);
        }

        /// <summary>
        /// Applies a date chosen elsewhere: stores it in the view model, rebuilds the strip when
        /// the view model is initialized and the schedule is shown, then lets the view model react
        /// through OnShowDateSelected. Does nothing before a view model is attached.
        /// </summary>
        void UpdateShowtimeSelected(object r, AdvancedShowtimesChangedMessage selectedDate)
        {
            if (ViewModel == null) return;

            ViewModel.SelectedDate = selectedDate.AdvancedShowtimeDate;

            if (ViewModel.IsInitialized && ShowSchedule)
            {
                Populate();
            }

            ViewModel.OnShowDateSelected(selectedDate.AdvancedShowtimeDate);
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
        }

        /// <summary>
        /// Copies the horizontal offsets of another selector's date and hour strips onto this one
        /// without animation, so the two line up. Runs only when both of the other selector's
        /// scroll views exist; any exception is logged, not rethrown.
        /// </summary>
        internal void SyncScrollPositions(ShowDateSelectorView showDateSelector)
        {
            try
            {
                if (showDateSelector.DateScrollView != null && showDateSelector.ShowtimesHourScrollView != null)
                {
                    DateScrollView?.ScrollToAsync(showDateSelector.DateScrollView.ScrollX,
                        0, false);
                    ShowtimesHourScrollView?.ScrollToAsync(showDateSelector.ShowtimesHourScrollView.ScrollX,
                        0, false);
                }
            }
            catch (System.Exception ex)
            {
                MobileApp.Instance?.LogException(ex);
            }
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // Subscribing here lets later IsInitialized, SelectedDate and scroll-position changes
            // reach the view; a view model that is already initialized is populated at once, since
            // no IsInitialized change will follow.
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;

            if (ViewModel.IsInitialized && ShowSchedule)
            {
                Populate();
            }
        }

        void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ShowDateSelectorViewModel.IsInitialized):
                    if (ViewModel.IsInitialized && ShowSchedule)
                    {
                        Populate();
                    }
                    break;

                case nameof(ShowDateSelectorViewModel.SelectedDate):
                    // Skips the restyle when the selected date already equals ShowDate, down to
                    // the tick.
                    if (DateTime.Compare(ShowDate, ViewModel.SelectedDate) != 0)
                        {
                        ShowDate = ViewModel.SelectedDate;

                        SetSelectedShowDate(ViewModel.SelectedDate);
                    }

                    break;

                case nameof(ShowDateSelectorViewModel.DateSelectorScrollXPosition):
                    ScrollDateSelector(ViewModel.DateSelectorScrollXPosition);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Animated scroll to the given offset on the strip that Populate created, so Populate must
        /// have run first.
        /// </summary>
        async void ScrollDateSelector(double X_Position)
        {
            await DateScrollView.ScrollToAsync(X_Position, 0, true);
        }

        private void OnShowtimesSortOrderChanged(object r, ShowtimesSortOrderMessage msg)
        {
            // Sorting by showtime shows the hour strip; sorting by movie, below, hides it.
            ShowtimesHourScrollView.IsVisible = true;
        }

        private void OnMovieSortOrderChanged(object r, MovieSortOrderMessage msg)
        {
            ShowtimesHourScrollView.IsVisible = false;
        }

        public void Populate()
        {
            try
            {
                // After an earlier Populate, dateGrid holds the previous date strip as its third
                // child; removing it keeps rebuilds from stacking strips. Failures are logged and
                // the build goes on.
                if (dateGrid.Children.Count == 3)
                    dateGrid.Children.RemoveAt(2);
            }
            catch (System.Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }

            DateScrollView = new TalvabexScrollView
            {
                Orientation = ScrollOrientation.Horizontal,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                Padding = new Thickness(20, 0, 0, 0),
            };

            Grid dateStackGrid = new Grid()
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnSpacing = 0
            };

            // index is the grid column and AutomationId of each date; controlCount drives the
            // display limit below.
            int index = 0;
            int controlCount = 0;
            foreach (var day in ViewModel.ShowDates)
            {
                dateStackGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                controlCount += 1;

                // Only feeds IsSelected; the colours are applied later by SetSelectedShowDate.
                bool dateIsSelected = day.Date == ViewModel.SelectedDate;

                // Moves the cursor so that DayOfWeekText and DateText below describe this day.
                ShowDate = day;

                Label dayLabel = new Label()
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    Text = DayOfWeekText,
                };
                dayLabel.SetDynamicResource(Label.StyleProperty, "bodyTextStyle");

                Label dateLabel = new Label()
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    Text = DateText
                };
                dateLabel.SetDynamicResource(Label.StyleProperty, "showDateUnselectedLabelStyle");

                var selectedBoxView = new BoxView
                {
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.Fill,
                    HeightRequest = 2.5
                };

                var bottomBorderBoxView = new BoxView
                {
                    HeightRequest = 2.5,
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                bottomBorderBoxView.SetDynamicResource(BackgroundColorProperty, "separatorColor");

                // The today column shows only "Today", aligned to the bottom, with its empty date
                // label hidden.
                if (dayLabel.Text == "Today")
                {
                    dayLabel.VerticalTextAlignment = TextAlignment.End;
                    dateLabel.IsVisible = false;
                    selectedBoxView.VerticalOptions = LayoutOptions.End;
                }

                var stackLayout = new StackLayout
                {
                    Margin = new Thickness(0, 0, 25, 0),
                    Spacing = 3,
                    Children =
                    {
                        dayLabel,
                        dateLabel,
                        selectedBoxView
                    }
                };

                //Control gesture of the day of week
                stackLayout.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command<DateTime>(HandleShowDateSelected),
                    CommandParameter = day
                });

                // Zero-based column position as text, such as "0" for the first date.
                stackLayout.AutomationId = index.ToString();

                var showDateLayout = stackLayout;

                ShouldDisplayMonth = true;

                currentStack = showDateLayout;
                IsSelected = dateIsSelected ? true : false;

                // Both go into column index of row 1, so the separator line sits under the date's
                // stack in the same cell; rows 0 and 2 stay empty.
                dateStackGrid.Children.Add(bottomBorderBoxView, index, 1);
                dateStackGrid.Children.Add(showDateLayout, index , 1);

                index++;

                // controlCount rises before this check, so a setting of 7 lets 8 columns through:
                // the eighth pass makes the count 8, which exceeds 7, and breaks after that column
                // is added. Fewer appear if ShowDates runs out first.
                if (controlCount > MobileApp.Instance.Settings.NumberOfShowDatesToDisplay)
                {
                    break;
                }
            }

            // Queued on the main thread. The strip must be added to dateGrid before
            // SetSelectedShowDate runs, because that method looks for it as the third child.
            // ShowDate is reset to today here, and SetSelectedShowDate then sets it to the
            // selected date to match labels.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                DateScrollView.Content = dateStackGrid;
                ShowDate = DateTime.Today;

                dateGrid.Children.Add(DateScrollView, 0, 1);

                SetSelectedShowDate(ViewModel.SelectedDate);
            });
        }

        /// <summary>
        /// Tap handler for a date column: a tap on the date already selected does nothing;
        /// otherwise the old showtimes are cleared and the new date is stored, which raises
        /// PropertyChanged and leads back to SetSelectedShowDate.
        /// </summary>
        private void HandleShowDateSelected(DateTime showDate)
        {
            if (showDate != ViewModel.SelectedDate)
            {
                ViewModel.ShowTimes?.Clear();
                ViewModel.SelectedDate = showDate;
            }
        }

        /// <summary>
        /// Highlights the column whose date label text equals DateText for showDate and resets
        /// every other column. The match is on the "M/d" text, so only month and day count:
        /// selecting March 7 highlights the column labelled "3/7". Selecting today matches the
        /// today column through its empty, hidden date label.
        /// </summary>
        private void SetSelectedShowDate(DateTime showDate)
        {
            ShowDate = showDate;

            Grid.IGridList<View> grid = null;

            // The strip is expected as the third child of dateGrid, placed there by Populate;
            // before that, nothing is styled.
            if (dateGrid.Children.Count > 2)
            {
                if (dateGrid.Children[2] is TalvabexScrollView scroller)
                {
                    if (scroller.Content is Grid grid2)
                    {
                        grid = grid2.Children;
                    }
                }
            }

            if (grid != null)
            {
                foreach (View view in grid)
                {
                    // Only StackLayout children are date columns; the separator BoxViews that
                    // share the grid are skipped.
                    if (view is StackLayout currentStack)
                    {
                        if (currentStack?.Children.Count > 1
                            && currentStack.Children[1] is Label dateLabel
                            && dateLabel.Text == DateText)
                        {
                            // SetShowDateAttributes styles whatever currentStack holds, so it must
                            // be set first.
                            this.currentStack = currentStack;
                            IsSelected = true;
                            SetShowDateAttributes(true);
                        }
                        else
                        {
                            this.currentStack = currentStack;
                            IsSelected = false;
                            SetShowDateAttributes(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The column that SetShowDateAttributes restyles; Populate and SetSelectedShowDate set it
        /// before each call.
        /// </summary>
        StackLayout currentStack = null;

        /// <summary>
        /// Expects the three-child layout that Populate builds: day label, date label, underline. A
        /// selected column takes the selectedShowDateColor resource for its text and underline; any
        /// other column gets its own text colours and a transparent underline.
        /// </summary>
        public void SetShowDateAttributes(bool isSelected)
        {
            if (currentStack != null)
            {
                Label dayLabel = (Label)currentStack.Children[0];
                dayLabel.SetDynamicResource(Label.TextColorProperty, isSelected ? "selectedShowDateColor" : "showdayColor");

                Label dateLabel = (Label)currentStack.Children[1];
                dateLabel.SetDynamicResource(Label.TextColorProperty, isSelected ? "selectedShowDateColor" : "showdateColor");

                var boxView = (BoxView)currentStack.Children[2];
                if (isSelected)
                {
                    boxView.SetDynamicResource(BackgroundColorProperty, "selectedShowDateColor");
                }
                else
                {
                    boxView.BackgroundColor = Color.Transparent;
                }
            }
        }

        /// <summary>
        /// Turns a tapped hour label such as "7 PM" into the selected date at 19:00:00 and
        /// broadcasts it; this view also receives that message in OnTimeSelected, which highlights
        /// the label. ParseExact throws FormatException for text not in "h tt" form with the
        /// invariant AM/PM designators.
        /// </summary>
        private void OnTimeTapped(object obj, EventArgs args)
        {
            if (obj is Label label)
            {
                var selectedTime = DateTime.ParseExact(label.Text, "h tt", CultureInfo.InvariantCulture);

                var existingMovieShowtime = ViewModel.SelectedDate;

                // Only the year, month and day come from SelectedDate; minutes and seconds are
                // zero.
                var selectedDate = new DateTime(existingMovieShowtime.Year, existingMovieShowtime.Month, existingMovieShowtime.Day, selectedTime.Hour, 0, 0);

                WeakReferenceMessenger.Default.Send(new FindMovieForShowtimeMessage(selectedDate));
            }
        }

        /// <summary>
        /// Text match ignores case, so "7 pm" also selects "7 PM"; each other label gets the
        /// unselected style. Every child of ShowtimesHourStack is cast to Label, so a child of any
        /// other type throws.
        /// </summary>
        private void SetSelectedShowtime(string selectedHourLabelText)
        {
            foreach (Label label in ShowtimesHourStack.Children)
            {
                if (label.Text.Equals(selectedHourLabelText, StringComparison.OrdinalIgnoreCase))
                {
                    label.SetDynamicResource(Label.StyleProperty, "showDateSelectedLabelStyle");
                }
                else
                {
                    label.SetDynamicResource(Label.StyleProperty, "showDateUnselectedLabelStyle");
                }
            }
        }

        void OnTimeSelected(object r, FindMovieForShowtimeMessage msg)
        {
            // Formatting the hour the same way as the hour labels lets SetSelectedShowtime find
            // the label by its text; 19:30 gives "7 PM" in a culture that uses those designators.
            var desiredTime = msg.SelectedDateTime.ToString("h tt");
            SetSelectedShowtime(desiredTime);
        }
    }
}
