// Stand-in for the Plugin.InputKit package (not served here): CheckBox as a ContentView showing its Text; a tap flips IsChecked.
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    /// <summary>
    /// A check box with a text. A tap flips IsChecked, then raises CheckChanged and runs
    /// CheckChangedCommand; setting IsChecked from code or a binding raises neither. The box's
    /// look (Type, BoxSizeRequest) is kept only.
    /// </summary>
    public class CheckBox : ContentView
    {
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CheckBox), false);

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(CheckBox), null, propertyChanged: OnTextChanged);

        public static readonly BindableProperty TypeProperty =
            BindableProperty.Create(nameof(Type), typeof(CheckType), typeof(CheckBox), CheckType.Box);

        public static readonly BindableProperty BoxSizeRequestProperty =
            BindableProperty.Create(nameof(BoxSizeRequest), typeof(double), typeof(CheckBox), -1d);

        public static readonly BindableProperty CheckChangedCommandProperty =
            BindableProperty.Create(nameof(CheckChangedCommand), typeof(ICommand), typeof(CheckBox));

        private readonly Label _label = new Label();

        public CheckBox()
        {
            Content = _label;
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
        }

        public event EventHandler CheckChanged;

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public CheckType Type
        {
            get => (CheckType)GetValue(TypeProperty);
            set => SetValue(TypeProperty, value);
        }

        public double BoxSizeRequest
        {
            get => (double)GetValue(BoxSizeRequestProperty);
            set => SetValue(BoxSizeRequestProperty, value);
        }

        public ICommand CheckChangedCommand
        {
            get => (ICommand)GetValue(CheckChangedCommandProperty);
            set => SetValue(CheckChangedCommandProperty, value);
        }

        private static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
            => ((CheckBox)bindable)._label.Text = (string)newValue;

        private void OnTapped()
        {
            if (!IsEnabled)
                return;

            IsChecked = !IsChecked;
            CheckChanged?.Invoke(this, EventArgs.Empty);
            var command = CheckChangedCommand;
            if (command != null && command.CanExecute(null))
                command.Execute(null);
        }

        /// <summary>How the box draws its check mark.</summary>
        public enum CheckType
        {
            Box,
            Material
        }
    }
}
