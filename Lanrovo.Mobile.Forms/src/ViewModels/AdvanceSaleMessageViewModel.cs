using System;
using System.Windows.Input;
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Shown in place of the showtimes when a movie sells tickets in advance but has none on the
    /// selected date. It names the first public date and its button moves the date selector there.
    /// </summary>
    public partial class AdvanceSaleMessageViewModel : TalvabexViewModel
    {
        /// The icon, header and button visibility.
        [ObservableProperty]
        private bool _isIconVisible;

        /// <param name="startDate">The first date the movie plays publicly.</param>
        public AdvanceSaleMessageViewModel(ILifetimeScope scope, DateTime startDate, string movieTitle) : base(scope)
        {
            StartDate = startDate.Date;
            MovieTitle = movieTitle;
            IsIconVisible = true;

            ShowdateSelectedCommand = SetupCommand(ShowdateSelectedHandler, true, CommandCoordinatorScope.ViewModel);
        }

        public DateTime StartDate { get; }

        public string MovieTitle { get; }

        /// <summary>
        /// For example "Advance tickets for Dune are on sale now. Showtimes begin Friday, March 01."
        /// </summary>
        public string MessageText
        {
            get
            {
                var title = string.IsNullOrWhiteSpace(MovieTitle) ? "this movie" : MovieTitle;
                return $"Advance tickets for {title} are on sale now. Showtimes begin {StartDate.DateFormatted()}.";
            }
        }

        public ICommand ShowdateSelectedCommand { get; }

        /// <summary>
        /// The date selector listens for this message: it selects the date and reports it, which
        /// loads that day's showtimes.
        /// </summary>
        private void ShowdateSelectedHandler()
        {
            WeakReferenceMessenger.Default.Send(new AdvancedShowtimesChangedMessage(StartDate));
        }
    }
}
