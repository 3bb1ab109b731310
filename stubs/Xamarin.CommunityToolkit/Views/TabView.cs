// Stand-in for the Xamarin.CommunityToolkit package (not served here): TabView, a strip of tab headers over the selected tab's content.
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    /// <summary>
    /// Shows one header per item of TabItemsSource (made from TabViewItemDataTemplate) above one
    /// content per item (made from TabContentDataTemplate); only the content at SelectedIndex is
    /// visible. Tapping a header selects it. Both templates may be DataTemplateSelectors.
    /// </summary>
    public class TabView : ContentView
    {
        public static readonly BindableProperty TabItemsSourceProperty =
            BindableProperty.Create(nameof(TabItemsSource), typeof(IEnumerable), typeof(TabView), propertyChanged: OnTabItemsSourceChanged);

        public static readonly BindableProperty TabViewItemDataTemplateProperty =
            BindableProperty.Create(nameof(TabViewItemDataTemplate), typeof(DataTemplate), typeof(TabView), propertyChanged: OnTemplateChanged);

        public static readonly BindableProperty TabContentDataTemplateProperty =
            BindableProperty.Create(nameof(TabContentDataTemplate), typeof(DataTemplate), typeof(TabView), propertyChanged: OnTemplateChanged);

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(TabView), 0, BindingMode.TwoWay, propertyChanged: OnSelectedIndexChanged);

        public static readonly BindableProperty IsSwipeEnabledProperty =
            BindableProperty.Create(nameof(IsSwipeEnabled), typeof(bool), typeof(TabView), true);

        public static readonly BindableProperty TabStripPlacementProperty =
            BindableProperty.Create(nameof(TabStripPlacement), typeof(TabStripPlacement), typeof(TabView), TabStripPlacement.Top);

        private readonly StackLayout _headers = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
        private readonly Grid _contents = new Grid();

        public TabView()
        {
            Content = new StackLayout { Spacing = 0, Children = { _headers, _contents } };
        }

        public IEnumerable TabItemsSource
        {
            get => (IEnumerable)GetValue(TabItemsSourceProperty);
            set => SetValue(TabItemsSourceProperty, value);
        }

        public DataTemplate TabViewItemDataTemplate
        {
            get => (DataTemplate)GetValue(TabViewItemDataTemplateProperty);
            set => SetValue(TabViewItemDataTemplateProperty, value);
        }

        public DataTemplate TabContentDataTemplate
        {
            get => (DataTemplate)GetValue(TabContentDataTemplateProperty);
            set => SetValue(TabContentDataTemplateProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        /// <summary>Whether a swipe changes tab on a phone; kept only.</summary>
        public bool IsSwipeEnabled
        {
            get => (bool)GetValue(IsSwipeEnabledProperty);
            set => SetValue(IsSwipeEnabledProperty, value);
        }

        public TabStripPlacement TabStripPlacement
        {
            get => (TabStripPlacement)GetValue(TabStripPlacementProperty);
            set => SetValue(TabStripPlacementProperty, value);
        }

        private static void OnTabItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var tabView = (TabView)bindable;
            if (oldValue is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= tabView.OnItemsCollectionChanged;
            if (newValue is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += tabView.OnItemsCollectionChanged;
            tabView.Rebuild();
        }

        private static void OnTemplateChanged(BindableObject bindable, object oldValue, object newValue)
            => ((TabView)bindable).Rebuild();

        private static void OnSelectedIndexChanged(BindableObject bindable, object oldValue, object newValue)
            => ((TabView)bindable).ShowSelected();

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

        private void Rebuild()
        {
            _headers.Children.Clear();
            _contents.Children.Clear();
            if (TabItemsSource == null)
                return;

            var index = 0;
            foreach (var item in TabItemsSource)
            {
                var tabIndex = index++;
                var header = new ContentView { Content = CreateView(TabViewItemDataTemplate, item) ?? new Label { Text = item?.ToString() } };
                header.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SelectedIndex = tabIndex) });
                _headers.Children.Add(header);
                _contents.Children.Add(CreateView(TabContentDataTemplate, item) ?? new ContentView());
            }

            ShowSelected();
        }

        private void ShowSelected()
        {
            for (var i = 0; i < _contents.Children.Count; i++)
                _contents.Children[i].IsVisible = i == SelectedIndex;
        }

        private View CreateView(DataTemplate template, object item)
        {
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, this);

            var content = template?.CreateContent();
            var view = content is ViewCell cell ? cell.View : content as View;
            if (view != null)
                view.BindingContext = item;
            return view;
        }
    }
}
