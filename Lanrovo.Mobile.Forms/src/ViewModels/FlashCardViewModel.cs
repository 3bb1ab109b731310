using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    [Preserve(AllMembers = true)]
    public class FlashCardViewModel : TalvabexViewModel
    {
        public string AnimationFileName { get; set; }
        public Color AnimationBackgroundColor { get; set; }
        public FlashCardViewType ViewType { get; set; }
        public string FlashCardTitle { get; set; }
        public string FlashCardMessage { get; set; }
        bool _isPlaying;
        public bool IsPlaying
        {
            get { return _isPlaying; }
            set { SetProperty(ref _isPlaying, value); }
        }
        public Version AppUpgradeVersionDisplayed { get; set; }
        /// <summary>
        /// The page view model fills in a missing end time when the carousel is left.
        /// </summary>
        public DateTime? ViewedStartTime { get; set; }
        public DateTime? ViewedEndTime { get; set; }
        /// <summary>
        /// This is null unless both times are set. For example, an end 2.5 s after the start gives
        /// 2500. Sub-millisecond parts are dropped, and an end before the start gives a negative
        /// value.
        /// </summary>
        public int? TimeSpentViewingInMs
        {
            get
            {
                int? duration = null;

                if(ViewedStartTime.HasValue && ViewedEndTime.HasValue)
                {
                    var totalSpan = ViewedEndTime.Value.Subtract(ViewedStartTime.Value);
                    duration = (int)totalSpan.TotalMilliseconds;
                }
                return duration;
            }
        }
        public bool CardViewed { get; set; }

        public string CurrentAppVersion { get; set; }

        public FlashCardViewModel(ILifetimeScope scope) : base(scope)
        {

        }

        /// <summary>
        /// Only major and minor are compared; build and revision are ignored. For example, card 3.0
        /// after last launch 2.9.4 is shown, and 2.5 after 2.4.7 is shown. Card 2.4 after 2.4.1 is
        /// not shown, nor is 1.9 after 2.0. AppUpgradeVersionDisplayed and the argument must be
        /// non-null.
        /// </summary>
        public bool ShouldShowOnAppUpgrade(Version lastAppLaunchedVersion)
        {
            bool show = false;
            if (AppUpgradeVersionDisplayed.Major > lastAppLaunchedVersion.Major)
            {
                /*
                 e.g. {last version: 1.0.2 | current version: 2.0.0} >> show all cards with an upgrade number equal to or below the current major number
                       {last version: 4.2.5 | current version: 6.6.7}  >> show all cards with an upgrade number equal to or below the current major number
                 */
                show = true;
            }
            else if (AppUpgradeVersionDisplayed.Major == lastAppLaunchedVersion.Major && AppUpgradeVersionDisplayed.Minor > lastAppLaunchedVersion.Minor)
            {
                /*
                 e.g. { last version: 2.4.7 | current version: 2.6.0 } >> show all cards with an upgrade number below the current major/minor numbers - no need to show older ones - already seen them!
                       { last version: 1.4.5 | current version: 1.5.1 } >> same as above rule...
                 */
                show = true;
            }
            return show;
        }
    }
}
