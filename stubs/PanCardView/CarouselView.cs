// Stand-in for the PanCardView package (not served here): CarouselView as a ContentView showing the item at SelectedIndex.
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace PanCardView
{
    /// <summary>
    /// Shows the item of ItemsSource at SelectedIndex, made from ItemTemplate (which may be a
    /// DataTemplateSelector). There is no swiping here: the app moves between cards by setting
    /// SelectedIndex. IsCyclical, BackViewsDepth and IsPanSwipeEnabled are kept only.
    /// </summary>
    public class CarouselView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselView), propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselView), propertyChanged: OnShownItemChanged);

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(CarouselView), 0, BindingMode.TwoWay, propertyChanged: OnShownItemChanged);

        public static readonly BindableProperty IsCyclicalProperty =
            BindableProperty.Create(nameof(IsCyclical), typeof(bool), typeof(CarouselView), true);

        public static readonly BindableProperty BackViewsDepthProperty =
            BindableProperty.Create(nameof(BackViewsDepth), typeof(int), typeof(CarouselView), 1);

        public static readonly BindableProperty IsPanSwipeEnabledProperty =
            BindableProperty.Create(nameof(IsPanSwipeEnabled), typeof(bool), typeof(CarouselView), true);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public bool IsCyclical
        {
            get => (bool)GetValue(IsCyclicalProperty);
            set => SetValue(IsCyclicalProperty, value);
        }

        public int BackViewsDepth
        {
            get => (int)GetValue(BackViewsDepthProperty);
            set => SetValue(BackViewsDepthProperty, value);
        }

        public bool IsPanSwipeEnabled
        {
            get => (bool)GetValue(IsPanSwipeEnabledProperty);
            set => SetValue(IsPanSwipeEnabledProperty, value);
        }

        /// <summary>How many items ItemsSource holds.</summary>
        public int ItemsCount
        {
            get
            {
                var count = 0;
                if (ItemsSource != null)
                {
                    foreach (var item in ItemsSource)
                        count++;
                }
                return count;
            }
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var carousel = (CarouselView)bindable;
            if (oldValue is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= carousel.OnItemsCollectionChanged;
            if (newValue is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += carousel.OnItemsCollectionChanged;
            carousel.ShowSelected();
        }

        private static void OnShownItemChanged(BindableObject bindable, object oldValue, object newValue)
            => ((CarouselView)bindable).ShowSelected();

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => ShowSelected();

        private void ShowSelected()
        {
            object selected = null;
            var found = false;
            if (ItemsSource != null && SelectedIndex >= 0)
            {
                var index = 0;
                foreach (var item in ItemsSource)
                {
                    if (index++ == SelectedIndex)
                    {
                        selected = item;
                        found = true;
                        break;
                    }
                }
            }

            if (!found)
            {
                Content = null;
                return;
            }

            var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(selected, this) : ItemTemplate;
            var content = template?.CreateContent();
            var view = content is ViewCell cell ? cell.View : content as View;
            if (view != null)
                view.BindingContext = selected;
            Content = view;
        }
    }
}
