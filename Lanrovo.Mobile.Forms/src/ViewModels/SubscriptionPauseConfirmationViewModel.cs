/*
 * Backs the screen that confirms a scheduled membership pause. Prepare records whether to load
 * from the service, and when it is not asked to, it takes the pause date and duration from the
 * parameters. Initialize resolves the dashboard view model and sets the heading text. It then
 * always calls LoadData, which fetches the current customer's pause confirmation and, when there
 * is one, overwrites the date, duration, effective message and benefits. The next billing date is
 * always derived as the pause date plus the duration in months. The date strings are computed from
 * private fields, so they are raised explicitly after each change.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class SubscriptionPauseConfirmationViewModel : TalvabexViewModel, ITalvabexViewModel<SubscriptionPauseConfirmationViewModel.Parameters>
    {
        private string _contentTitle;
        private string _pauseEffectiveMessage;
        private DateTime _pauseDate;
        private DateTime _nextBillingDate;
        private string _subscriptionCreditsMessage;
        private string _subscriptionSectionHeader;
        private string _subscriptionCreditsText;
        private int _totalCredits;
        private int _pauseDuration;
        private List<string> _pauseBenefits = new();
        private AccountDashboardViewModel _dashboardVM;
        private bool _loadData;
        public string ContentTitle { get => _contentTitle; set { _contentTitle = value; RaisePropertyChanged(nameof(ContentTitle)); } }
        public string PauseEffectiveMessage { get => _pauseEffectiveMessage; set { _pauseEffectiveMessage = value; RaisePropertyChanged(nameof(PauseEffectiveMessage)); } }
        /// <summary>
        /// A duration of 1 gives "1 Month" and 3 gives "3 Months". Zero or negative values also
        /// take the singular form, for example "0 Month".
        /// </summary>
        public string PauseDurationMessage => PauseDuration > 1 ? $"{PauseDuration} Months" : $"{PauseDuration} Month";
        /// <summary>
        /// Uses "d", so the day has no leading zero, while NextBillingDateFormatted uses "dd".
        /// </summary>
        public string PauseDateFormatted => _pauseDate.ToString("MMMM d, yyyy");
        public string NextBillingDateFormatted => _nextBillingDate.ToString("MMMM dd, yyyy");
        public string SubscriptinCreditsMessage { get => _subscriptionCreditsMessage; set { _subscriptionCreditsMessage = value; RaisePropertyChanged(nameof(SubscriptinCreditsMessage)); } }
        public string SubscriptinSectionHeader { get => _subscriptionSectionHeader; set { _subscriptionSectionHeader = value; RaisePropertyChanged(nameof(SubscriptinSectionHeader)); } }
        public string SubscriptionCreditsText { get => _subscriptionCreditsText; set { _subscriptionCreditsText = value; RaisePropertyChanged(nameof(SubscriptionCreditsText)); } }
        /// <summary>
        /// Also raises ShowCreditsSection, because that property is derived from this value.
        /// </summary>
        public int TotalCredits { get => _totalCredits; set { _totalCredits = value; RaisePropertyChanged(nameof(TotalCredits)); RaisePropertyChanged(nameof(ShowCreditsSection)); } }
        public bool ShowCreditsSection => TotalCredits > 0;
        /// <summary>
        /// Also raises PauseDurationMessage, because the message text is derived from the duration.
        /// </summary>
        public int PauseDuration { get => _pauseDuration; set { _pauseDuration = value; RaisePropertyChanged(nameof(PauseDuration)); RaisePropertyChanged(nameof(PauseDurationMessage)); } }
        public List<string> PauseBenefits { get => _pauseBenefits; set { _pauseBenefits = value; RaisePropertyChanged(nameof(PauseBenefits)); } }

        public SubscriptionPauseConfirmationViewModel(ILifetimeScope scope) : base(scope)
        {
            ViewMovieRewardsCommand = SetupAsyncCommand(ViewMovieRewardsAsync, false);
            AutoTrackTealiumPageView = true;
        }
        public ICommand ViewMovieRewardsCommand { get; protected set; }
        private async Task ViewMovieRewardsAsync()
        {
            await Close();
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            IsInitialized = false;

            _dashboardVM = Scope.Resolve<AccountDashboardViewModel>();

            Analytics.MeasureScreen(AnalyticsScreenNames.SubscriptionPauseConfirmation);

            ContentTitle = $"You've scheduled to pause your {ProgramName} membership";
            SubscriptinSectionHeader = $"Your {ProgramName} Credits";
            // Derived from whatever Prepare left in place, before LoadData may replace it.
            // AddMonths clamps to the end of the month, so a 31st moved into a shorter month lands
            // on that month's last day.
            _nextBillingDate = _pauseDate.AddMonths(PauseDuration);
            SubscriptinSectionHeader = $"Your {ProgramName} Credits";
            // The dashboard's PointsAvailable value is inserted as-is into the sentence.
            SubscriptionCreditsText = $"You have {_dashboardVM.PointsAvailable}. Your membership credits will not expire while paused.";

            await LoadData();
        }

        public void Prepare(Parameters parameters)
        {
            // When a service load is requested, the parameter date and duration are ignored and
            // the fields keep their defaults until LoadData fills them.
            _loadData = parameters.LoadDataFromService;

            if (!_loadData)
            {
                PauseDuration = parameters.PauseDuration;
                _pauseDate = parameters.PauseDate;
                // With the default duration of 0, the next billing date equals the pause date.
                _nextBillingDate = _pauseDate.AddMonths(PauseDuration);
                RaisePropertyChanged(nameof(PauseDateFormatted));
                RaisePropertyChanged(nameof(NextBillingDateFormatted));
            }
        }

        private async Task LoadData()
        {
            try
            {
                IsInitialized = false;
                IsBusy = true;

                var sc = new SubscriptionsClient { UseCaching = false };
                IsBusy = true;
                // Looks up the pause by the signed-in customer's id with caching off.
                var response = await sc.GetMcPauseConfirmation(Account.Instance.Customer.Id);

                if (response?.Data is not null)
                {
                    // A missing pause date falls back to the current time. It is assigned before
                    // PauseDateFormatted is used in the effective message two lines below.
                    _pauseDate = response.Data.PauseDate ?? DateTime.Now;
                    PauseDuration = response.Data.PauseDuration;
                    _nextBillingDate = _pauseDate.AddMonths(PauseDuration);
                    PauseEffectiveMessage = $"Your membership will pause on {PauseDateFormatted}, your next scheduled billing date";
                    PauseBenefits = response.Data.PauseBenefits;

                    RaisePropertyChanged(nameof(PauseDateFormatted));
                    RaisePropertyChanged(nameof(NextBillingDateFormatted));
                }
            }
            catch (Exception exc)
            {
                // On failure, the fields keep the values Prepare or Initialize gave them, and
                // PauseEffectiveMessage and PauseBenefits stay unset.
                HandleException(exc, $"Error Loading {ProgramName} Pause Confirmation Data");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The defaults are the current time, a zero-month duration and no service load.
        /// </summary>
        public class Parameters
        {
            public DateTime PauseDate { get; set; }
            public int PauseDuration { get; set; }
            public bool LoadDataFromService { get; set; }

            public Parameters()
            {
                LoadDataFromService = false;
                PauseDate = DateTime.Now;
                PauseDuration = 0;
            }
        }
    }
}
