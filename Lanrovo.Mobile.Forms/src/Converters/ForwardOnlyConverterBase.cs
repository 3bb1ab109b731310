/*
 * Base for one-way converters: ConvertBack throws, and the generic form type-checks the input
 * before handing it to a typed Convert that each subclass implements.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Converters
{
    public abstract class ForwardOnlyConverterBase : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public abstract class ForwardOnlyConverterBase<TSource, TTarget> : ForwardOnlyConverterBase
    {
        protected abstract TTarget Convert(TSource value, object parameter, CultureInfo culture);

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null never matches an is-check, so null input also goes to TypeMismatchResult, which
            // is default(TTarget) unless overridden, e.g. false for bool.
            if (value is TSource)
            {
                var inputValue = (TSource)value;
                return Convert(inputValue, parameter, culture);
            }
            return TypeMismatchResult;
        }

        protected virtual TTarget TypeMismatchResult => default(TTarget);
    }
}
