using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// StackLayout that shows one child per item of ItemsSource, built from ItemTemplate (a
    /// DataTemplateSelector picks per item); Spacing and Orientation come from StackLayout. The
    /// children are rebuilt when the source is replaced or, for an INotifyCollectionChanged
    /// source, when it changes.
    /// </summary>
    public class RepeaterStackView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RepeaterStackView), null,
                propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RepeaterStackView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((RepeaterStackView)bindable).Populate());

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
            var repeater = (RepeaterStackView)bindable;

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
        /// Rebuilds every child; the lists shown this way are short (tickets of one showtime,
        /// progress steps, coupons).
        /// </summary>
        private void Populate() => RepeaterView.Populate(this, ItemsSource, ItemTemplate);
    }
}
