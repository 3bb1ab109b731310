using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// Theme label that caps how many lines it shows. LineCount 0 means no cap, so a collapsed
    /// synopsis (3 lines) can be expanded by setting 0 and collapsed again by setting 3.
    /// </summary>
    public class MultiLineLabel : ThemeLabel
    {
        public static readonly BindableProperty LineCountProperty =
            BindableProperty.Create(nameof(LineCount), typeof(int), typeof(MultiLineLabel), 0,
                propertyChanged: (bindable, oldValue, newValue) => ((MultiLineLabel)bindable).ApplyLineCount());

        /// <summary>
        /// Extra spacing between lines. Its unit is the platform's (a multiplier on Android,
        /// points on iOS, as the callers pick per platform), so it is kept here for the platform
        /// renderer and not mapped onto Label.LineHeight.
        /// </summary>
        public static readonly BindableProperty LineSpacingProperty =
            BindableProperty.Create(nameof(LineSpacing), typeof(float), typeof(MultiLineLabel), 0f);

        /// <summary>
        /// Maximum number of lines shown; 0 or less shows every line.
        /// </summary>
        public int LineCount
        {
            get => (int)GetValue(LineCountProperty);
            set => SetValue(LineCountProperty, value);
        }

        public float LineSpacing
        {
            get => (float)GetValue(LineSpacingProperty);
            set => SetValue(LineSpacingProperty, value);
        }

        private void ApplyLineCount()
        {
            // Label treats -1 as "no limit"; LineBreakMode is left as the caller set it.
            MaxLines = LineCount > 0 ? LineCount : -1;
        }
    }
}
