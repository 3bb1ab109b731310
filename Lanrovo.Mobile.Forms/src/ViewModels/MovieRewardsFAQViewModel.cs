/*
 * Backs a help section with up to three FAQ entries, each pairing text with a command that opens
 * the FAQ list filtered to one category. The Movie Rewards entry has no visibility flag. The Lite
 * and Pause entries carry flags read from the current account status. The flags are evaluated on
 * each read and raise no change notifications here, so a view sees a new status only when it reads
 * them again.
 */
using Autofac;
using CommunityToolkit.Mvvm.Input;
using Lanrovo.Framework.Enums.Customer;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class MovieRewardsFAQViewModel : TalvabexViewModel
    {
        public MovieRewardsFAQViewModel(ILifetimeScope scope) : base(scope)
        {
        }

        public string RewardsFAQTitle => "Questions?";
        public string RewardsFAQDetails => "Get answers about points, credits, rewards, and more in the Movie Rewards FAQ.";
        public string RewardsFAQButtonTitle => "Movie Rewards FAQ";
        [RelayCommand]
        async Task RewardsFaq()
        {
            // Opens the FAQ list view model with the MovieRewards category as its navigation
            // parameter.
            await Navigate<FAQListViewModel, FAQListViewModel.Parameters>(new FAQListViewModel.Parameters { Category = FAQListViewModel.FaqCategory.MovieRewards });
        }

        /// <summary>
        /// True only when the account's program is Lite.
        /// </summary>
        public bool ShowLiteFAQ => Account.Instance.CustomerAcctStatus.Program == Program.Lite;
        public string LiteFAQDetails => "Looking for info on Movie Club Lite? Find out everything you need to know in the Movie Club Lite FAQ.";
        public string LiteFAQButtonTitle => "Movie Club Lite FAQ";
        [RelayCommand]
        async Task LiteFaq()
        {
            await Navigate<FAQListViewModel, FAQListViewModel.Parameters>(new FAQListViewModel.Parameters { Category = FAQListViewModel.FaqCategory.MovieClubLite });
        }

        /// <summary>
        /// True while the account status reports a pause.
        /// </summary>
        public bool ShowPauseFAQ => Account.Instance.CustomerAcctStatus.IsPaused;
        public string PauseFAQDetails => "Looking for info on Movie Club Pause? Find out everything you need to know in the Movie Club Pause FAQ.";
        public string PauseFAQButtonTitle => "Movie Club Pause FAQ";
        [RelayCommand]
        async Task PauseFaq()
        {
            await Navigate<FAQListViewModel, FAQListViewModel.Parameters>(new FAQListViewModel.Parameters { Category = FAQListViewModel.FaqCategory.MovieClubPause });
        }
    }
}
