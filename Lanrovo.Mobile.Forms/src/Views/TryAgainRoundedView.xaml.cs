/*
 * Shows help text in a child label and keeps a shadow effect on a child stack. The bindable
 * TryAgainHelpText property pushes each new value into the label through its change callback, and
 * OnPropertyChanged rebuilds the stack's effects whenever BackgroundColor changes.
 */
using System.Runtime.CompilerServices;
using Lanrovo.Mobile.Forms.Effects;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TryAgainRoundedView : TalvabexContentView
    {

        /// <summary>
        /// Defaults to an empty string with two-way binding, and routes changes through
        /// TryAgainHelpTextPropertyChanged.
        /// </summary>
        public static readonly BindableProperty TryAgainHelpTextProperty =
            BindableProperty.Create(
            nameof(TryAgainHelpText),
            typeof(string),
            typeof(TryAgainRoundedView),
            string.Empty,
            BindingMode.TwoWay,
            null,
            TryAgainHelpTextPropertyChanged);

        public string TryAgainHelpText
        {
            get => (string)GetValue(TryAgainHelpTextProperty);
            set => SetValue(TryAgainHelpTextProperty, value);
        }

        public TryAgainRoundedView()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(BackgroundColor))
            {
                // Clearing first leaves exactly one shadow effect attached, so repeated colour
                // changes do not stack effects.
                TryAgainStack.Effects.Clear();
#pragma warning disable CS0618 // Type or member is obsolete
                TryAgainStack.Effects.Add(new ViewShadowEffect());
#pragma warning restore CS0618 // Type or member is obsolete
            }
        }

        static void TryAgainHelpTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            //Cast the bindable property object to the type that includes this bindable property object.
            var control = (TryAgainRoundedView)bindable;
            // A null new value sets the label text to null instead of throwing.
            control.TryAgainHelp.Text = newValue?.ToString();
        }
    }
}
