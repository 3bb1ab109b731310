using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// The view model class which contains each segment values for the new loyalty screens.
    /// </summary>
    public class ProgressSegment
    {
        public ProgressBar ProgressBar { get; set; }

        /// <summary>
        /// Lower point bound of the range this segment covers; nothing here checks that it stays at
        /// or below HighValue.
        /// </summary>
        public int LowValue { get; set; }

        public int HighValue { get; set; }

        public Image RewardImageOff { get; set; }

        /// <summary>
        /// Set alongside RewardImageOff so one of the pair can be shown depending on whether the
        /// segment is reached.
        /// </summary>
        public Image RewardImageOn { get; set; }

        public LoyaltyCustomerRewardMini Reward { get; set; }

        public bool IsMileStoneSegment { get; set; }
    }
}
