/*
 * Holds a CustomerAccountStatus and a SubscriptionsMainViewModel passed in by the caller, exposing
 * the parent view model for bindings and the next billing date formatted with FormatDate.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MovieRewardsPausedViewModel : TalvabexViewModel
    {
        readonly CustomerAccountStatus _customerAccountStatus;

        public MovieRewardsPausedViewModel(ILifetimeScope scope, SubscriptionsMainViewModel subscriptionsViewModel, CustomerAccountStatus customerAccountStatus) : base(scope)
        {
            SubscriptionsMainVM = subscriptionsViewModel;
            _customerAccountStatus = customerAccountStatus;
        }

        public SubscriptionsMainViewModel SubscriptionsMainVM { get; }

        /// <summary>
        /// Computed on each read; no change notification is raised if the status object changes
        /// later.
        /// </summary>
        public string NextBillingDateFormatted
        {
            get
            {
                return _customerAccountStatus.EffectiveNextBillingDate.FormatDate();
            }
        }
    }
}
