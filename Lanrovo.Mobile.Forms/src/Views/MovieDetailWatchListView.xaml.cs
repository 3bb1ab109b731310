using System;
using System.ComponentModel;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Movie-detail panel shown when a movie has no showtimes: add it to the watch list, or turn
    /// on push notifications. MovieDetailsTemplateSelector hands it a
    /// MovieDetailsWatchListViewModel as BindingContext.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieDetailWatchListView : TalvabexContentView<MovieDetailsWatchListViewModel>
    {
        private MovieDetailsWatchListViewModel _viewModel;

        public MovieDetailWatchListView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            _viewModel = BindingContext as MovieDetailsWatchListViewModel;

            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }

            UpdateIcon();
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(MovieDetailsWatchListViewModel.IconSource))
            {
                UpdateIcon();
            }
        }

        /// <summary>
        /// IconSource holds a theme resource key ("notificationsImage", "watchListDisabledImage"),
        /// so the image follows the theme through a dynamic resource.
        /// </summary>
        private void UpdateIcon()
        {
            if (!string.IsNullOrEmpty(_viewModel?.IconSource))
            {
                PanelIcon.SetDynamicResource(Image.SourceProperty, _viewModel.IconSource);
            }
        }

        /// <summary>
        /// ButtonCommand is re-assigned on every state change without a change notification, so
        /// the current command is read at click time instead of being bound.
        /// </summary>
        private void OnButtonClicked(object sender, EventArgs e)
        {
            var command = _viewModel?.ButtonCommand;
            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }
    }
}
