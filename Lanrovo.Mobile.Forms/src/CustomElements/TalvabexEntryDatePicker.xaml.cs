/*
 * A Frame hosting a date picker exposes bindable Format and Date properties. Date binds two-way by
 * default and reads as today until set. Every value set on Date passes through CoerceDate, which
 * drops the time of day and clamps it to the picker's range when the content is a
 * BorderlessDatePicker.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TalvabexEntryDatePicker : Frame
    {
        /// <summary>
        /// No default value is given, so Format reads as null until set.
        /// </summary>
        public static BindableProperty FormatProperty = BindableProperty.Create(nameof(Format), typeof(string), typeof(TalvabexEntryDatePicker));
        /// <summary>
        /// The defaultValueCreator makes an unset Date read as today instead of default(DateTime).
        /// </summary>
        public static BindableProperty DateProperty = BindableProperty.Create(nameof(Date),
                                                                              typeof(DateTime),
                                                                              typeof(TalvabexEntryDatePicker),
                                                                              default(DateTime),
                                                                              BindingMode.TwoWay,
                                                                              coerceValue: CoerceDate,
                                                                              defaultValueCreator: bindable => DateTime.Today);

        public TalvabexEntryDatePicker()
        {
            InitializeComponent();
        }

        public string Format
        {
            set
            {
                SetValue(FormatProperty, value);
            }
            get
            {
                return (string)GetValue(FormatProperty);
            }
        }

        public DateTime Date
        {
            set
            {
                SetValue(DateProperty, value);
            }
            get
            {
                return (DateTime)GetValue(DateProperty);
            }
        }

        static object CoerceDate(BindableObject bindable, object value)
        {
            // The cast yields null when Content is missing or another type, and then only the time
            // is stripped.
            var picker = ((TalvabexEntryDatePicker)bindable).Content as BorderlessDatePicker;
            // Dropping the time means an 18:30 value is stored as midnight of that same day.
            var date = ((DateTime)value).Date;

            if (picker == null)
            {
                return date;
            }

            if (date > picker.MaximumDate)
            {
                date = picker.MaximumDate;
            }

            // Because the maximum is applied first, this check wins if MinimumDate is later than
            // MaximumDate.
            if (date < picker.MinimumDate)
            {
                date = picker.MinimumDate;
            }

            return date;
        }
    }
}
