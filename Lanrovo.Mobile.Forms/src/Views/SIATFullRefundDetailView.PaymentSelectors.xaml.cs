/*
 * Holds two static conversions for Payment values: one returns a payment typed as object, the
 * other pairs it with a true flag in a tuple.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Analytics;
using MonkeyCache.FileStore;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SIATFullRefundDetailView : TalvabexContentView
    {
        private sealed partial class PaymentSelectors
        {
            private static object ToObject(Payment payment)
            {
                return payment;
            }

            /// <summary>
            /// The flag is always true, and the payment goes into the tuple as given, null
            /// included.
            /// </summary>
            private static (Payment, bool) ToSelected(Payment payment)
            {
                return (payment, true);
            }
        }
    }
}
