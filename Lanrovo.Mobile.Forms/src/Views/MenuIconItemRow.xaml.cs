using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Menu row with a leading icon (a card brand logo, for example), a caption and a chevron.
    /// Callers attach their own TapGestureRecognizer to the row.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuIconItemRow : ContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(MenuIconItemRow), string.Empty);

        public static readonly BindableProperty IconProperty =
            BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(MenuIconItemRow));

        public static readonly BindableProperty IsIconVisibleProperty =
            BindableProperty.Create(nameof(IsIconVisible), typeof(bool), typeof(MenuIconItemRow), true);

        public MenuIconItemRow()
        {
            InitializeComponent();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ImageSource Icon
        {
            get => (ImageSource)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public bool IsIconVisible
        {
            get => (bool)GetValue(IsIconVisibleProperty);
            set => SetValue(IsIconVisibleProperty, value);
        }
    }
}
