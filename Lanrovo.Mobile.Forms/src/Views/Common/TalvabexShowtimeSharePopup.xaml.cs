/*
 * A popup that lets the user tick showtime start times and share them as text through the platform
 * share sheet. When the binding context becomes a ShowtimesShareViewModel, the popup keeps it,
 * subscribes to its PropertyChanged and sizes the start-time list. Each checkbox change resets the
 * look of the "all" checkbox from the items' IsChecked flags. The share button builds a message
 * from the checked items, records an analytics event, and then opens the share sheet. The close
 * button pops the popup.
 */
using System;
using System.Linq;
using System.Text;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.ViewModels;
using Microsoft.AppCenter.Analytics;
using Plugin.InputKit.Shared.Controls;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CheckBox = Plugin.InputKit.Shared.Controls.CheckBox;

namespace Lanrovo.Mobile.Forms.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TalvabexShowtimeSharePopup
    {
        /// <summary>
        /// Set only in OnBindingContextChanged, and reset to null when the context is any other
        /// type.
        /// </summary>
        private ShowtimesShareViewModel _showtimesShareViewModel;

        public TalvabexShowtimeSharePopup()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext is ShowtimesShareViewModel showtimesShareViewModel)
            {
                _showtimesShareViewModel = showtimesShareViewModel;
                _showtimesShareViewModel.PropertyChanged += OnShowtimesShareViewModlePropertyChanged;

                // The list lays out two start times per row, so the row count is rounded up. For
                // example, 5 times gives 2.5, which becomes 3 rows and a height of 3 * 52 = 156.
                // An empty list gives 0.
                double sellableStartTimesRowCount = Math.Ceiling(showtimesShareViewModel.SellableStartTimes.Count / 2.0f);
                int rowHeight = 52;
                SellableShowtimesCollection.HeightRequest = sellableStartTimesRowCount * rowHeight;
            }
            else
            {
                _showtimesShareViewModel = null;
            }
        }

        private void OnShowtimesShareViewModlePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsAllChecked changes are handled, and only the all-checked case switches the
            // box to the Material look. All() is also true for an empty list.
            if (e.PropertyName == nameof(_showtimesShareViewModel.IsAllChecked))
            {
                if (_showtimesShareViewModel.SellableStartTimes.All((startTime) => { return startTime.IsChecked; }))
                {
                    AllCheckBox.Type = CheckBox.CheckType.Material;
                }
            }
        }

        async void OnCloseButtonTapped(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }

        void OnStartTimeCheckBoxChanged(System.Object sender, System.EventArgs e)
        {
            if (_showtimesShareViewModel != null &&
                sender is CheckBox)
            {
                // Three states are mapped. If every item is checked, the box is Material and
                // checked. If none are checked, it is Material and unchecked. A mixed selection
                // uses the Box type shown as checked. An empty list takes the first branch.
                if (_showtimesShareViewModel.SellableStartTimes.All((startTime) => { return startTime.IsChecked; }))
                {
                    // IsChecked is set to the opposite of its final value before Type changes.
                    // This makes the last assignment always a real change from the previous value.
                    AllCheckBox.IsChecked = false;
                    AllCheckBox.Type = CheckBox.CheckType.Material;
                    AllCheckBox.IsChecked = true;
                }
                else
                {
                    if (_showtimesShareViewModel.SellableStartTimes.All((startTime) => { return !startTime.IsChecked; }))
                    {
                        AllCheckBox.IsChecked = true;
                        AllCheckBox.Type = CheckBox.CheckType.Material;
                        AllCheckBox.IsChecked = false;
                    }
                    else
                    {
                        AllCheckBox.IsChecked = false;
                        AllCheckBox.Type = CheckBox.CheckType.Box;
                        AllCheckBox.IsChecked = true;
                    }
                }
            }
        }

        async void OnShareButtonClicked(System.Object sender, System.EventArgs e)
        {
            // Only checked items are shared. If none are checked, the button does nothing.
            var selectedStartTimes = _showtimesShareViewModel.SellableStartTimes.Where((startTime) => { return startTime.IsChecked; }).ToList();
            if (selectedStartTimes.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine($"Let's go see {_showtimesShareViewModel.Movie.Title}!");
                sb.AppendLine();
                sb.AppendLine(_showtimesShareViewModel.ShowDate);
                sb.AppendLine(_showtimesShareViewModel.Theater.Name);
                sb.AppendLine();
                sb.AppendLine("Buy tickets:");
                foreach (var item in selectedStartTimes)
                {
                    sb.AppendLine();
                    // Each selected time is followed by its ticket URL, with a blank line before
                    // each pair. For example, "7:05 PM" is followed by its URL on the next line.
                    sb.AppendLine(item.StartTime.ToString("h:mm tt"));
                    sb.AppendLine(item.GenerateWebUrl());
                }
                var sharedText = new ShareTextRequest
                {
                    Subject = "Lanrovo Theatres",
                    Title = _showtimesShareViewModel.Movie.Title,
                    Text = sb.ToString()
                };
                // Analytics is recorded before the share sheet opens, so the event is logged even
                // if the user then cancels the share.
                CaptureSharedShowtimesAnalytics(selectedStartTimes);
                await Share.RequestAsync(sharedText);
            }
        }

        /// <summary>
        /// Captures the shared showtimes analytics.
        /// </summary>
        private void CaptureSharedShowtimesAnalytics(System.Collections.Generic.List<ShowtimeShareItemViewModel> selectedStartTimes)
        {
            // Any exception while building or sending the event is logged and traced, not
            // rethrown, so the share still goes ahead.
            try
            {
                string pageName = _showtimesShareViewModel.GetCurrentPageName();
                // ShowDate here comes from the app's SelectedDate in short date format, not from
                // the view model's ShowDate string used in the message.
                var dataSource = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "PageName", pageName },
                    { "TheaterIdAndName", $"{_showtimesShareViewModel.Theater.Id} - {_showtimesShareViewModel.Theater.Name}" },
                    { "MovieIdAndName", $"{_showtimesShareViewModel.Movie.LanrovoId} - {_showtimesShareViewModel.Movie.Title}" },
                    { "ShowDate", $"{MobileApp.Instance.SelectedDate:d}" }
                };
                var showTimesBuilder = new StringBuilder();
                for (int i = 0; i < selectedStartTimes.Count; i++)
                {
                    var startTime = selectedStartTimes[i];
                    showTimesBuilder.Append(startTime.StartTime.ToString("h:mm tt"));
                    // A separator is added only between items. Two times give "7:05 PM, 9:30 PM",
                    // and one time gives no comma.
                    if (i < selectedStartTimes.Count - 1)
                    {
                        showTimesBuilder.Append(", ");
                    }
                }
                dataSource.Add("ShowTimes", showTimesBuilder.ToString());
                // The action name is stored as both the key and the value of this entry.
                dataSource.Add(AnalyticsActions.ShowTimeShared, AnalyticsActions.ShowTimeShared);
                MobileApp.Instance.MobileAnalytics.MeasureEvent(AnalyticsCategory.Share, dataSource, false);
            }
            catch (System.Exception e)
            {
                MobileApp.Instance.LogException(e);
                MobileApp.Instance.TraceWarn("ShareShowtimeItemViewModel", e.ToString());
            }
        }
    }
}
