// Stand-in for the Xamarin.CommunityToolkit package (not served here): Expander, a header that shows or hides the content below it.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    /// <summary>
    /// Shows Header and, while IsExpanded, the content made from ContentTemplate below it.
    /// Tapping the header flips IsExpanded. The animation settings are kept only.
    /// </summary>
    public class Expander : ContentView
    {
        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), typeof(View), typeof(Expander), propertyChanged: OnHeaderChanged);

        public static readonly BindableProperty ContentTemplateProperty =
            BindableProperty.Create(nameof(ContentTemplate), typeof(DataTemplate), typeof(Expander), propertyChanged: OnContentTemplateChanged);

        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay, propertyChanged: OnIsExpandedChanged);

        public static readonly BindableProperty ExpandAnimationLengthProperty =
            BindableProperty.Create(nameof(ExpandAnimationLength), typeof(uint), typeof(Expander), 250u);

        public static readonly BindableProperty CollapseAnimationLengthProperty =
            BindableProperty.Create(nameof(CollapseAnimationLength), typeof(uint), typeof(Expander), 250u);

        public static readonly BindableProperty ExpandAnimationEasingProperty =
            BindableProperty.Create(nameof(ExpandAnimationEasing), typeof(Easing), typeof(Expander));

        public static readonly BindableProperty CollapseAnimationEasingProperty =
            BindableProperty.Create(nameof(CollapseAnimationEasing), typeof(Easing), typeof(Expander));

        private readonly ContentView _header = new ContentView();
        private readonly ContentView _body = new ContentView { IsVisible = false };

        public Expander()
        {
            _header.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsExpanded = !IsExpanded) });
            Content = new StackLayout { Spacing = 0, Children = { _header, _body } };
        }

        public View Header
        {
            get => (View)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public DataTemplate ContentTemplate
        {
            get => (DataTemplate)GetValue(ContentTemplateProperty);
            set => SetValue(ContentTemplateProperty, value);
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        /// <summary>Milliseconds.</summary>
        public uint ExpandAnimationLength
        {
            get => (uint)GetValue(ExpandAnimationLengthProperty);
            set => SetValue(ExpandAnimationLengthProperty, value);
        }

        /// <summary>Milliseconds.</summary>
        public uint CollapseAnimationLength
        {
            get => (uint)GetValue(CollapseAnimationLengthProperty);
            set => SetValue(CollapseAnimationLengthProperty, value);
        }

        public Easing ExpandAnimationEasing
        {
            get => (Easing)GetValue(ExpandAnimationEasingProperty);
            set => SetValue(ExpandAnimationEasingProperty, value);
        }

        public Easing CollapseAnimationEasing
        {
            get => (Easing)GetValue(CollapseAnimationEasingProperty);
            set => SetValue(CollapseAnimationEasingProperty, value);
        }

        private static void OnHeaderChanged(BindableObject bindable, object oldValue, object newValue)
            => ((Expander)bindable)._header.Content = (View)newValue;

        private static void OnContentTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var expander = (Expander)bindable;
            expander._body.Content = null;
            expander.ShowBody();
        }

        private static void OnIsExpandedChanged(BindableObject bindable, object oldValue, object newValue)
            => ((Expander)bindable).ShowBody();

        // The content is made from the template the first time the expander opens, then kept.
        private void ShowBody()
        {
            if (IsExpanded && _body.Content == null)
                _body.Content = ContentTemplate?.CreateContent() as View;
            _body.IsVisible = IsExpanded;
        }
    }
}
