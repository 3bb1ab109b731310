using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Menu row with a caption and a switch. IsToggled follows the switch both ways; pages that
    /// must react to the user (and may veto) subscribe to Switch.Toggled.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuSwitchItemRow : ContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(MenuSwitchItemRow), string.Empty);

        /// <summary>
        /// Two-way like Switch.IsToggled, so a user toggle does not drop the caller's binding; with
        /// a read-only source (a get-only view model flag) the write-back is simply skipped.
        /// </summary>
        public static readonly BindableProperty IsToggledProperty =
            BindableProperty.Create(nameof(IsToggled), typeof(bool), typeof(MenuSwitchItemRow), false, BindingMode.TwoWay);

        public MenuSwitchItemRow()
        {
            InitializeComponent();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public bool IsToggled
        {
            get => (bool)GetValue(IsToggledProperty);
            set => SetValue(IsToggledProperty, value);
        }

        public Switch Switch => ToggleSwitch;
    }
}
