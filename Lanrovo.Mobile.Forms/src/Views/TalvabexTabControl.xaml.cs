using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Row of text tabs (TalvabexTabView) built from a list of titles, for example the movie
    /// categories. Tapping a tab selects it and raises TabSelectionChanged; SetSelected selects
    /// from code without raising it, because the caller then loads the content itself.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TalvabexTabControl : ContentView
    {
        public static readonly BindableProperty TabLayoutStyleProperty =
            BindableProperty.Create(nameof(TabLayoutStyle), typeof(TabLayoutStyle), typeof(TalvabexTabControl), TabLayoutStyle.Fixed,
                propertyChanged: (bindable, oldValue, newValue) => ((TalvabexTabControl)bindable).ApplyTabLayoutStyle());

        private readonly List<TalvabexTabView> _tabs = new List<TalvabexTabView>();
        private int _selectedIndex = -1;

        public event EventHandler<TabSelectionChangedArgs> TabSelectionChanged;

        public TalvabexTabControl()
        {
            InitializeComponent();
            ApplyTabLayoutStyle();
        }

        /// <summary>
        /// Fixed shares the width between the tabs; Scrollable sizes each tab to its title and
        /// scrolls the row sideways.
        /// </summary>
        public TabLayoutStyle TabLayoutStyle
        {
            get => (TabLayoutStyle)GetValue(TabLayoutStyleProperty);
            set => SetValue(TabLayoutStyleProperty, value);
        }

        /// <summary>
        /// Replaces the tabs with one per title, none selected.
        /// </summary>
        public void CreateTabs(IEnumerable<string> titles)
        {
            TabStack.Children.Clear();
            _tabs.Clear();
            _selectedIndex = -1;

            if (titles == null)
            {
                return;
            }

            var fixedLayout = TabLayoutStyle == TabLayoutStyle.Fixed;
            foreach (var title in titles)
            {
                var tab = new TalvabexTabView(fixedLayout) { Title = title };
                if (fixedLayout)
                {
                    tab.HorizontalOptions = LayoutOptions.FillAndExpand;
                }

                var index = _tabs.Count;
                var tap = new TapGestureRecognizer();
                tap.Tapped += (sender, e) => OnTabTapped(index);
                tab.GestureRecognizers.Add(tap);

                _tabs.Add(tab);
                TabStack.Children.Add(tab);
            }
        }

        /// <summary>
        /// Marks the tab at <paramref name="index"/> as selected and starts scrolling it into view.
        /// An index outside the tabs is ignored. The returned task does not wait for the scroll,
        /// which only completes once a renderer has scrolled.
        /// </summary>
        public Task SetSelected(int index)
        {
            if (Select(index) && TabLayoutStyle == TabLayoutStyle.Scrollable)
            {
                _ = TabScrollView.ScrollToAsync(_tabs[index], ScrollToPosition.Center, true);
            }

            return Task.CompletedTask;
        }

        private void OnTabTapped(int index)
        {
            if (index == _selectedIndex)
            {
                return;
            }

            Select(index);
            TabSelectionChanged?.Invoke(this, new TabSelectionChangedArgs { NewTabIndex = index });
        }

        private bool Select(int index)
        {
            if (index < 0 || index >= _tabs.Count)
            {
                return false;
            }

            for (var i = 0; i < _tabs.Count; i++)
            {
                _tabs[i].IsSelected = i == index;
            }

            _selectedIndex = index;
            return true;
        }

        private void ApplyTabLayoutStyle()
        {
            var scrollable = TabLayoutStyle == TabLayoutStyle.Scrollable;
            TabScrollView.Orientation = scrollable ? ScrollOrientation.Horizontal : ScrollOrientation.Neither;
            TabStack.HorizontalOptions = scrollable ? LayoutOptions.Start : LayoutOptions.FillAndExpand;
        }
    }

    /// <summary>
    /// How TalvabexTabControl lays out its tabs.
    /// </summary>
    public enum TabLayoutStyle
    {
        Fixed,
        Scrollable
    }
}
