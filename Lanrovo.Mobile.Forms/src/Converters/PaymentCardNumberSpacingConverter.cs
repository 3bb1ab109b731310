/*
 * Groups a card number with spaces according to the brand held in the bindable CreditCardType
 * property, and strips the spaces again on the way back. Convert returns the input untouched when
 * the brand or number is blank or too short, and an unrecognised brand gets the number without
 * spaces added.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class PaymentCardNumberSpacingConverter<T> : BindableObject, IValueConverter
    {
        /// <summary>
        /// TwoWay is the default binding mode, so a binding on CreditCardType also pushes changes
        /// back to its source.
        /// </summary>
        public static BindableProperty CreditCardTypeProperty = BindableProperty.Create(nameof(CreditCardType), typeof(string), typeof(PaymentCardNumberSpacingConverter<T>), null, BindingMode.TwoWay);


        public string CreditCardType
        {
            get { return (string)GetValue(CreditCardTypeProperty); }
            set { SetValue(CreditCardTypeProperty, value); }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Spaces are removed and letters uppercased, so "Master Card" matches MASTERCARD.
            var cardType = CreditCardType?.Replace(" ", string.Empty)?.ToUpper() ?? string.Empty;
            if (string.IsNullOrWhiteSpace(cardType))
            {
                // can't figure out what kind of card number we have, just return what we got
                return value;
            }

            var inputValue = value as string ?? string.Empty;
            if (string.IsNullOrWhiteSpace(inputValue))
            {
                return value;
            }

            var outputValue = string.Empty;
            switch (cardType)
            {
                case "VISA":
                case "MASTERCARD":
                case "DISCOVER":
                    if (inputValue.Length >= 13)
                    {
                        // Each insert shifts later positions by one, so indices 4, 9 and 14 give
                        // groups of 4-4-4-rest: "1234567812345678" becomes "1234 5678 1234 5678".
                        outputValue = inputValue.Insert(4, " ").Insert(9, " ").Insert(14, " ");
                    }
                    else if (inputValue.Length >= 9)
                    {
                        // From 9 to 12 characters two gaps are added, from 5 to 8 one; four or
                        // fewer come back unchanged.
                        outputValue = inputValue.Insert(4, " ").Insert(9, " ");
                    }
                    else if (inputValue.Length >= 5)
                    {
                        outputValue = inputValue.Insert(4, " ");
                    }
                    else
                    {
                        return value;
                    }
                    break;
                case "AMERICANEXPRESS":
                    if (inputValue.Length >= 11)
                    {
                        // Groups 4-6-rest: "123456789012345" becomes "1234 567890 12345".
                        outputValue = inputValue.Insert(4, " ").Insert(11, " ");
                    }
                    else if (inputValue.Length >= 5)
                    {
                        outputValue = inputValue.Insert(4, " ");
                    }
                    else
                    {
                        return value;
                    }
                    break;
                default:
                    outputValue = inputValue;
                    break;
            }

            return outputValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Removing every space undoes the grouping; null or non-string input yields an empty
            // string.
            return (value as string)?.Replace(" ", string.Empty) ?? string.Empty;
        }
    }
}
