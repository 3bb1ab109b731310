/*
 * View model for a web-view page whose completion command broadcasts a payment-updated message
 * through the default messenger and then closes the page.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;

using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class SubscriptionsEditPaymentViewModel : SubscriptionsBaseViewModel, ICloseOnSignOut
    {
        /// <summary>
        /// Expression-bodied, so the URL is rebuilt on every read of WebViewUrl rather than stored
        /// once.
        /// </summary>
        public override string WebViewUrl => GetEditPaymentUrlWithCustomerQueryStringParms();

        public SubscriptionsEditPaymentViewModel(ILifetimeScope scope)
            : base(scope)
        {
            Title = ProgramName + " Edit Payment";
        }

        /// <summary>
        /// The RelayCommand attribute generates EditPaymentMethodCompleteCommand, which runs this
        /// method.
        /// </summary>
        [RelayCommand]
        private async Task EditPaymentMethodComplete()
        {
            WeakReferenceMessenger.Default.Send(new SubscriptionPaymentUpdatedMessage());

            await Close();
        }
    }
}
