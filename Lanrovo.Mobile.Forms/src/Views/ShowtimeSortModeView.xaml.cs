using System;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Sort toggle on the theatre page. Each tap flips the order and sends ShowtimesSortOrderMessage
    /// (movies by start time) or MovieSortOrderMessage (showtimes grouped by movie), which
    /// TheaterHomeViewModel handles. The theatre page opens sorted by movie.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowtimeSortModeView : TalvabexContentView<ShowtimeSortModeViewModel>
    {
        private const string SortByShowtimeCaption = "Sort by Time";
        private const string SortByMovieCaption = "Sort by Movie";

        private bool _sortedByShowtime;

        public ShowtimeSortModeView()
        {
            InitializeComponent();
            UpdateCaption();
        }

        private void OnSortModeClicked(object sender, EventArgs e)
        {
            _sortedByShowtime = !_sortedByShowtime;

            if (_sortedByShowtime)
            {
                WeakReferenceMessenger.Default.Send(new ShowtimesSortOrderMessage());
            }
            else
            {
                WeakReferenceMessenger.Default.Send(new MovieSortOrderMessage());
            }

            UpdateCaption();
        }

        /// <summary>
        /// The caption names the order the next tap switches to.
        /// </summary>
        private void UpdateCaption()
        {
            SortModeButton.Text = _sortedByShowtime ? SortByMovieCaption : SortByShowtimeCaption;
        }
    }
}
