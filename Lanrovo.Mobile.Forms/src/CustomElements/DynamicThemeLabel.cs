using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// Theme label with two looks: NormalLabelStyle and SelectedLabelStyle, switched by
    /// IsSelected (for example the platinum styles on an MCP-tier account). The chosen value is
    /// written to LabelStyle, which pulls the "tl_…Style" resource through ThemeLabel.
    /// </summary>
    public class DynamicThemeLabel : ThemeLabel
    {
        public static readonly BindableProperty IsSelectedProperty =
            BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(DynamicThemeLabel), false,
                propertyChanged: OnSelectionStyleChanged);

        public static readonly BindableProperty NormalLabelStyleProperty =
            BindableProperty.Create(nameof(NormalLabelStyle), typeof(ThemeLabelStyle), typeof(DynamicThemeLabel), ThemeLabelStyle.Default,
                propertyChanged: OnSelectionStyleChanged);

        public static readonly BindableProperty SelectedLabelStyleProperty =
            BindableProperty.Create(nameof(SelectedLabelStyle), typeof(ThemeLabelStyle), typeof(DynamicThemeLabel), ThemeLabelStyle.Default,
                propertyChanged: OnSelectionStyleChanged);

        /// <summary>
        /// The LabelStyle last set from outside (markup or code). It stands in for
        /// NormalLabelStyle when that is left at Default.
        /// </summary>
        private ThemeLabelStyle _plainLabelStyle;

        /// <summary>
        /// True while this class writes LabelStyle itself, so that write is not taken as the
        /// caller's plain style.
        /// </summary>
        private bool _applyingSelection;

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        public ThemeLabelStyle NormalLabelStyle
        {
            get => (ThemeLabelStyle)GetValue(NormalLabelStyleProperty);
            set => SetValue(NormalLabelStyleProperty, value);
        }

        public ThemeLabelStyle SelectedLabelStyle
        {
            get => (ThemeLabelStyle)GetValue(SelectedLabelStyleProperty);
            set => SetValue(SelectedLabelStyleProperty, value);
        }

        private static void OnSelectionStyleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((DynamicThemeLabel)bindable).ApplySelectionStyle();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(LabelStyle) && !_applyingSelection)
            {
                _plainLabelStyle = LabelStyle;
                // A plain style set while selected must not hide the selected look.
                if (IsSelected && SelectedLabelStyle != ThemeLabelStyle.Default)
                {
                    ApplySelectionStyle();
                }
            }
        }

        private void ApplySelectionStyle()
        {
            var style = IsSelected ? SelectedLabelStyle : NormalLabelStyle;
            if (style == ThemeLabelStyle.Default)
            {
                // Nothing chosen for this state: fall back to the plain LabelStyle. A label styled
                // only through Style keeps that style.
                style = _plainLabelStyle;
            }

            if (style == ThemeLabelStyle.Default || style == LabelStyle)
            {
                return;
            }

            _applyingSelection = true;
            try
            {
                LabelStyle = style;
            }
            finally
            {
                _applyingSelection = false;
            }
        }
    }
}
