/*
 * Shows a Payment as its credit count when credits are positive, otherwise as its amount in
 * current-culture currency format; non-Payment input gives empty.
 */
using System.Globalization;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class PaymentToAmountConverter : EmptyStringForwardOnlyConverterBase<Payment>
    {
        protected override string Convert(Payment payment, object parameter, CultureInfo culture)
        {
            if (payment.Credits > 0)
            {
                return payment.Credits.ToString();
            }
            return payment.Amount.ToString("C");
        }
    }
}
