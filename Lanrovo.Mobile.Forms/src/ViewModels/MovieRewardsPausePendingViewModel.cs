/*
 * Exposes two dates from a CustomerAccountStatus, formatted for display with the FormatDate
 * extension, alongside a resume command supplied by the caller.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MovieRewardsPausePendingViewModel : TalvabexViewModel
    {
        readonly CustomerAccountStatus _customerAccountStatus;

        /// <summary>
        /// The resume command is taken as given, so what it does is decided by whoever builds this
        /// view model. The status object is kept and read on each getter call, so the dates follow
        /// its current fields.
        /// </summary>
        public MovieRewardsPausePendingViewModel(ILifetimeScope scope, CustomerAccountStatus customerAccountStatus, ICommand resumeMembershipCommand) : base(scope)
        {
            _customerAccountStatus = customerAccountStatus;

            ResumeMembershipCommand = resumeMembershipCommand;
        }

        public ICommand ResumeMembershipCommand { get; }

        public string PauseEffectiveDateFormatted
        {
            get
            {
                return _customerAccountStatus.PauseStartDate.FormatDate();
            }
        }

        public string NextBillingDateFormatted
        {
            get
            {
                return _customerAccountStatus.EffectiveNextBillingDate.FormatDate();
            }
        }
    }
}
