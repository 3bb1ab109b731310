/*
 * Shows one reward in detail. Prepare turns the JSON string passed in through navigation into a
 * CineModeReward and records whether the screen came from a push notification. Initialize then
 * logs the screen view and asks IQrCodeService for a 200 by 200 QR image of the coupon code.
 * Setting Reward raises change notices for every property derived from it, so bindings to the
 * description, coupon code and disclaimer refresh together. Prepare must run before Initialize,
 * because the QR request reads CouponCode from the reward that Prepare set.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class CineModeRewardDetailViewModel : TalvabexViewModel<CineModeRewardDetailViewModel.Parameters>, ICloseOnSignOut
    {
        private IQrCodeService _qrCodeService;

        CineModeReward _reward;

        public CineModeReward Reward
        {
            get { return _reward; }
            set
            {
                // Assigning the same reward again skips all four change notices.
                if (Equals(_reward, value))
                {
                    return;
                }

                _reward = value;
                RaisePropertyChanged(nameof(RewardDescription));
                RaisePropertyChanged(nameof(CouponCode));
                RaisePropertyChanged(nameof(Reward));
                RaisePropertyChanged(nameof(RewardDisclaimer));
            }
        }


        private string _rewardDisclaimer;

        public string RewardDisclaimer
        {
            get { return _reward?.DisclaimerHtml; }           
        }


        public string RewardDescription
        {
            get
            {
                var rd = string.Empty;

                if (Reward != null)
                {
                    rd = this.Reward.Description.Trim();
                }

                return rd;
            }
        }

        public string CouponCode
        {
            get
            {
                // Blank or whitespace coupon codes come back as null rather than as raw text, so
                // the view treats an empty code and a missing reward the same way.
                return Reward == null || string.IsNullOrWhiteSpace(Reward.CouponCode) ? null : Reward.CouponCode;
            }
        }

        private bool _isPushNotification;
        public bool IsPushNotification
        {
            get
            {
                return _isPushNotification;
            }
            protected set
            {
                if (_isPushNotification == value)
                {
                    return;
                }

                _isPushNotification = value;
                RaisePropertyChanged(nameof(IsPushNotification));
            }
        }

        private byte[] _qrCodeImageBytes;
        public byte[] QrCodeImageBytes
        {
            get { return _qrCodeImageBytes; }
            set
            {
                // Arrays compare by reference here, so a newly generated array with the same bytes
                // still counts as a change and raises a notice.
                if (Equals(_qrCodeImageBytes, value))
                {
                    return;
                }

                _qrCodeImageBytes = value;
                RaisePropertyChanged(nameof(QrCodeImageBytes));
            }
        }

        public CineModeRewardDetailViewModel(ILifetimeScope scope, IQrCodeService qrCodeService) : base(scope)
        {
            Title = "CineMode Reward";

            _qrCodeService = qrCodeService;
        }

        public override void Prepare(Parameters parameters)
        {
            // A null or empty Reward string leaves the current Reward as it was, while
            // IsPushNotification is always applied.
            if (!string.IsNullOrEmpty(parameters.Reward))
            {
                Reward = JsonConvert.DeserializeObject<CineModeReward>(parameters.Reward);
            }

            IsPushNotification = parameters.IsPushNotification;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            Analytics.MeasureScreen(AnalyticsScreenNames.RewardDetails);
            // CouponCode is passed as it stands, and may be null when the reward has no code or
            // Prepare set no reward.
            QrCodeImageBytes = await _qrCodeService.GetQrCodeBytesAsync(CouponCode, 200, 200);
        }

        /// <summary>
        /// This is the navigation payload. Reward holds the reward as JSON, in the form the
        /// ShowReward handler of CineModeRewardsViewModel serializes it.
        /// </summary>
        public class Parameters
        {
            public string Reward { get; set; }
            public bool IsPushNotification { get; set; }
        }
    }
}
