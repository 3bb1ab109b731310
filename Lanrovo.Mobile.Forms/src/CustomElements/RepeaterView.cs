using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// FlexLayout that shows one child per item of ItemsSource, built from ItemTemplate (a
    /// DataTemplateSelector picks per item). Direction and Wrap come from FlexLayout. The
    /// children are rebuilt when the source is replaced or, for an INotifyCollectionChanged
    /// source, when it changes.
    /// </summary>
    public class RepeaterView : FlexLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RepeaterView), null,
                propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RepeaterView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((RepeaterView)bindable).Populate());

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

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var repeater = (RepeaterView)bindable;

            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= repeater.OnItemsSourceCollectionChanged;
            }

            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += repeater.OnItemsSourceCollectionChanged;
            }

            repeater.Populate();
        }

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Populate();
        }

        /// <summary>
        /// Rebuilds every child; the lists shown this way are short (attributes, benefits,
        /// showtimes of one print type).
        /// </summary>
        private void Populate() => Populate(this, ItemsSource, ItemTemplate);

        /// <summary>
        /// Rebuilds the layout's children, one per item, from the template (or the one its
        /// selector picks). RepeaterStackView shares this.
        /// </summary>
        internal static void Populate(Layout<View> layout, IEnumerable itemsSource, DataTemplate itemTemplate)
        {
            layout.Children.Clear();

            if (itemsSource == null || itemTemplate == null)
            {
                return;
            }

            foreach (var item in itemsSource)
            {
                var template = itemTemplate is DataTemplateSelector selector
                    ? selector.SelectTemplate(item, layout)
                    : itemTemplate;

                // Templates written for lists wrap their view in a ViewCell.
                var content = template?.CreateContent();
                var view = content as View ?? (content as ViewCell)?.View;
                if (view != null)
                {
                    view.BindingContext = item;
                    layout.Children.Add(view);
                }
            }
        }
    }
}
