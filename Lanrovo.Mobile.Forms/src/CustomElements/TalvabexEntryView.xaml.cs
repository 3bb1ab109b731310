/*
 * A composite text-entry control that copies each of its bindable properties onto child views
 * declared in XAML (EntryLabel, DirectionsLabel, Entry, ShowHideLabel, ErrorMessageLabel, Frame)
 * from one OnPropertyChanged switch. When its BindingContext becomes a ValidatableObject<string>,
 * it binds Text two-way to the context's Value through the optional Converter and
 * ConverterParameter, and binds IsValid and ErrorMessageText to the context's IsValid and
 * ErrorMessage. Edits in the inner Entry flow back out through Entry_PropertyChanged into Text.
 * IsValid changes restyle the label and frame from the application's named resources, and a
 * private flag tracks whether protected text is currently revealed.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Lanrovo.Mobile.Forms.Effects;
using Lanrovo.Mobile.Forms.Validation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TalvabexEntryView : ContentView
    {
        /// <summary>
        /// Defaults here do not raise OnPropertyChanged, so a child view keeps its XAML value until
        /// the matching property is actually set or bound.
        /// </summary>
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(
            nameof(LabelText),
            typeof(string),
            typeof(TalvabexEntryView),
            string.Empty,
            BindingMode.OneWay);

        public static readonly BindableProperty DirectionsTextProperty = BindableProperty.Create(
            nameof(DirectionsText),
            typeof(string),
            typeof(TalvabexEntryView),
            string.Empty,
            BindingMode.OneWay);

        public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create(
            nameof(PlaceholderText),
            typeof(string),
            typeof(TalvabexEntryView),
            string.Empty,
            BindingMode.OneWay);

        public static readonly BindableProperty IsProtectedProperty = BindableProperty.Create(
            nameof(IsProtected),
            typeof(bool),
            typeof(TalvabexEntryView),
            false,
            BindingMode.OneWay);

        public static readonly BindableProperty KeyboardProperty = BindableProperty.Create(
            nameof(Keyboard),
            typeof(Keyboard),
            typeof(TalvabexEntryView),
            Keyboard.Default,
            BindingMode.OneWay);

        /// <summary>
        /// Two-way so that text typed into the inner Entry, once copied into Text, is pushed back
        /// to the bound ValidatableObject's Value.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text),
            typeof(string),
            typeof(TalvabexEntryView),
            string.Empty,
            BindingMode.TwoWay);

        /// <summary>
        /// The default of 1000 reaches Entry.MaxLength only after MaxLength is set, since the
        /// default alone triggers no change.
        /// </summary>
        public static readonly BindableProperty MaxLengthProperty = BindableProperty.Create(
            nameof(MaxLength),
            typeof(int),
            typeof(TalvabexEntryView),
            1000,
            BindingMode.TwoWay);

        /// <summary>
        /// Starts as true, and UpdateView runs only on a change, so the non-error styles come from
        /// XAML until IsValid first changes.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(
            nameof(IsValid),
            typeof(bool),
            typeof(TalvabexEntryView),
            true,
            BindingMode.OneWay);

        public static readonly BindableProperty ErrorMessageTextProperty = BindableProperty.Create(
            nameof(ErrorMessageText),
            typeof(string),
            typeof(TalvabexEntryView),
            string.Empty,
            BindingMode.OneWay);

        /// <summary>
        /// With the null default the text binding passes Value through unconverted.
        /// </summary>
        public static readonly BindableProperty ConverterProperty = BindableProperty.Create(
            nameof(Converter),
            typeof(IValueConverter),
            typeof(TalvabexEntryView),
            null,
            BindingMode.OneWay);

        public static readonly BindableProperty ConverterParameterProperty = BindableProperty.Create(
            nameof(ConverterParameter),
            typeof(object),
            typeof(TalvabexEntryView),
            null,
            BindingMode.OneWay);

        public static readonly BindableProperty ReturnTypeProperty = BindableProperty.Create(
            nameof(ReturnType),
            typeof(Xamarin.Forms.ReturnType),
            typeof(TalvabexEntryView),
            null,
            BindingMode.OneWay);

        /// <summary>
        /// True while protected text is shown in plain form; reset to false each time IsProtected
        /// turns on, so the entry starts masked.
        /// </summary>
        private bool _showingProtectedText;

        /// <summary>
        /// The Entry's label text
        /// </summary>
        public string LabelText
        {
            get => (string)GetValue(LabelTextProperty);
            set => SetValue(LabelTextProperty, value);
        }

        /// <summary>
        /// The Entry's directions text
        /// </summary>
        public string DirectionsText
        {
            get => (string)GetValue(DirectionsTextProperty);
            set => SetValue(DirectionsTextProperty, value);
        }

        /// <summary>
        /// The Entry's placeholder text
        /// </summary>
        public string PlaceholderText
        {
            get => (string)GetValue(PlaceholderTextProperty);
            set => SetValue(PlaceholderTextProperty, value);
        }

        /// <summary>
        /// Whether or not the entry's text is protected
        /// </summary>
        public bool IsProtected
        {
            get => (bool)GetValue(IsProtectedProperty);
            set => SetValue(IsProtectedProperty, value);
        }

        /// <summary>
        /// The keyboard this entry uses
        /// </summary>
        public Keyboard Keyboard
        {
            get => (Keyboard)GetValue(KeyboardProperty);
            set => SetValue(KeyboardProperty, value);
        }

        /// <summary>
        /// The entry's text
        /// </summary>
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// The maximum length of the entry
        /// </summary>
        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        /// <summary>
        /// Whether or not the entry contains valid input
        /// </summary>
        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        /// <summary>
        /// The error message of the entry
        /// </summary>
        public string ErrorMessageText
        {
            get => (string)GetValue(ErrorMessageTextProperty);
            set => SetValue(ErrorMessageTextProperty, value);
        }

        /// <summary>
        /// The converter used between the UI values and the ValidatableObject values
        /// </summary>
        public IValueConverter Converter
        {
            get => (IValueConverter)GetValue(ConverterProperty);
            set => SetValue(ConverterProperty, value);
        }

        /// <summary>
        /// Parameters used by the Converter
        /// </summary>
        public object ConverterParameter
        {
            get => GetValue(ConverterParameterProperty);
            set => SetValue(ConverterParameterProperty, value);
        }

        /// <summary>
        /// The return type of the entry's input
        /// </summary>
        public ReturnType ReturnType
        {
            get => (ReturnType)GetValue(ReturnTypeProperty);
            set => SetValue(ReturnTypeProperty, value);
        }

        /// <summary>
        /// InitializeComponent creates the named child views that the OnPropertyChanged cases write
        /// to.
        /// </summary>
        public TalvabexEntryView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when a XAML NET Standard bindable property changes
        /// </summary>
        /// <param name="propertyName">The property that changed</param>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The base call runs first so normal change notification happens before the child
            // views are updated.
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                // Bindings are set up only for a ValidatableObject<string> context; any other
                // context leaves earlier bindings in place, now resolving against the new context.
                case nameof(BindingContext):
                    if (BindingContext is ValidatableObject<string>)
                    {
                        // Both bindings use paths relative to the new BindingContext, so they
                        // follow whichever ValidatableObject is current.
                        SetupTextBinding();
                        SetupOtherBindings();
                    }

                    break;
                case nameof(LabelText):
                    EntryLabel.Text = LabelText;
                    EntryLabel.IsVisible = !string.IsNullOrEmpty(EntryLabel.Text);
                    // -1 is the unset HeightRequest, letting the label size to its text; 0
                    // collapses it so an empty label takes no space.
                    EntryLabel.HeightRequest = EntryLabel.IsVisible ? -1 : 0;
                    break;
                case nameof(DirectionsText):
                    DirectionsLabel.Text = DirectionsText;
                    DirectionsLabel.IsVisible = !string.IsNullOrEmpty(DirectionsLabel.Text);
                    DirectionsLabel.HeightRequest = DirectionsLabel.IsVisible ? -1 : 0;
                    break;
                case nameof(PlaceholderText):
                    Entry.Placeholder = PlaceholderText;
                    break;
                case nameof(IsProtected):
                    Entry.IsPassword = IsProtected;
                    // For example, setting IsProtected to true masks the text, shows the toggle
                    // and labels it "show"; setting it false unmasks and hides the toggle but
                    // leaves the flag as it was.
                    if (IsProtected)
                    {
                        _showingProtectedText = false;
                        ShowHideLabel.IsVisible = true;
                        SetShowHideTitle();
                    }
                    else
                    {
                        ShowHideLabel.IsVisible = false;
                    }

                    break;
                case nameof(Keyboard):
                    Entry.Keyboard = Keyboard;
                    break;
                case nameof(Text):
                    // When Text was set from Entry_PropertyChanged, this writes the same string
                    // back; an unchanged value raises no further change, which ends the round
                    // trip.
                    Entry.Text = Text;
                    break;
                case nameof(MaxLength):
                    Entry.MaxLength = MaxLength;
                    break;
                case nameof(IsValid):
                    // Only a real change of IsValid restyles the view.
                    UpdateView();
                    break;

                case nameof(ErrorMessageText):
                    ErrorMessageLabel.Text = ErrorMessageText;
                    ErrorMessageLabel.IsVisible = !string.IsNullOrEmpty(ErrorMessageLabel.Text);
                    ErrorMessageLabel.HeightRequest = ErrorMessageLabel.IsVisible ? -1 : 0;
                    break;
                case nameof(Converter):
                    // A Binding captures its converter when created, so the text binding is
                    // rebuilt to use the new Converter; this happens whatever the BindingContext
                    // is.
                    SetupTextBinding();
                    break;
                case nameof(ConverterParameter):
                    // Rebuilt for the same reason as a Converter change, so the new parameter is
                    // used.
                    SetupTextBinding();
                    break;
                case nameof(ReturnType):
                    Entry.ReturnType = ReturnType;
                    break;
            }
        }

        /// <summary>
        /// Copies the inner Entry's text out to Text, which the two-way binding then sends to the
        /// bound Value; other Entry property changes are ignored.
        /// </summary>
        private void Entry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Entry.Text))
            {
                Text = Entry.Text;
            }
        }

        /// <summary>
        /// Called when the show/hide label is tapped
        /// </summary>
        /// <param name="sender">The object that called the event</param>
        /// <param name="e">The event parameters</param>
        public void ShowHideTapped(object sender, EventArgs e)
        {
            // Each tap flips the flag and sets masking to its opposite: from the initial masked
            // state the first tap unmasks the text and shows "hide", the next masks it again and
            // shows "show".
            _showingProtectedText = !_showingProtectedText;
            Entry.IsPassword = !_showingProtectedText;
            SetShowHideTitle();
        }

        /// <summary>
        /// Sets the show/hide label to its correct state
        /// </summary>
        private void SetShowHideTitle()
        {
            // The label names the action a tap will take, not the current state.
            ShowHideLabel.Text = _showingProtectedText ? "hide" : "show";
        }

        /// <summary>
        /// Updates the label and frame styles to reflect the validation state
        /// </summary>
        private void UpdateView()
        {
            // Picks the normal or error pair of styles from the application's named resources,
            // changing the label and the frame together.
            if (IsValid)
            {
                EntryLabel.Style = App.Current.NamedResources.entryLabelStyle;
                Frame.Style = App.Current.NamedResources.entryFrameStyle;
            }
            else
            {
                EntryLabel.Style = App.Current.NamedResources.entryLabelErrorStyle;
                Frame.Style = App.Current.NamedResources.entryFrameErrorStyle;
            }
        }

        private void SetupTextBinding()
        {
            // Calling SetBinding again on TextProperty replaces any earlier text binding, so
            // repeated calls do not stack bindings.
            SetBinding(TextProperty,
                new Binding("Value", BindingMode.TwoWay, Converter, ConverterParameter));
        }

        private void SetupOtherBindings()
        {
            // These one-way bindings let validation results on the context drive the error styling
            // and the error message label.
            this.SetBinding(IsValidProperty, "IsValid");
            this.SetBinding(ErrorMessageTextProperty, "ErrorMessage");
        }
    }
}
