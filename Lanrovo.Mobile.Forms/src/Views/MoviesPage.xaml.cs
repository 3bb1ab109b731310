/*
 * Shows a movies page: its child views take their view models from the page's view model, and its
 * tab strip and poster grid are rebuilt whenever that view model raises change notifications.
 * OnViewModelSet hands out the child view models and subscribes to PropertyChanged, and Stop
 * undoes that subscription and stops the child views, so the two calls come as a pair. A new
 * category list becomes tabs with the first one selected. Choosing a tab blanks the current
 * posters and asks the view model for that category's movies. When those movies arrive, the grid
 * is rebuilt three to a row.
 */
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Effects;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoviesPage : TalvabexContentPage<MoviesViewModel>, ITalvabexScrollableView
    {
        /// <summary>
        /// With 3 per row, the movie at index 6 lands in row 2, column 0.
        /// </summary>
        const int MoviesPerRow = 3;
        public MoviesPage()
        {
            InitializeComponent();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // Child view models are assigned here rather than in the constructor because ViewModel
            // only exists once this override runs.
            LocateSearchView.ViewModel = ViewModel.LocateSearchViewModel;
            FeaturedScrollerView.ViewModel = ViewModel.FeaturedScrollerViewModel;
            RecommendedMoviesView.ViewModel = ViewModel.RecommendedMoviesViewModel;

            // Stop removes this handler; until then the view model keeps driving this page's
            // controls.
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        public override void Stop()
        {
            base.Stop();

            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;

            FeaturedScrollerView?.Stop();
            RecommendedMoviesView?.Stop();
            LocateSearchView?.Stop();
        }

        async void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these four property names are handled; any other change notification is
            // ignored.
            switch (e.PropertyName)
            {
                case nameof(ViewModel.Categories):
                    LoadTabCategories();
                    break;

                case nameof(ViewModel.MoviesForCategory):
                    LoadMoviesGrid();
                    break;

                case nameof(ViewModel.DismissiblePushNotificationPromptViewModel):
                    dismissiblePushNotificationPromptView.ViewModel = ViewModel.DismissiblePushNotificationPromptViewModel;
                    break;

                case nameof(ViewModel.AutoScrollToIndex):
                    await TabControl.SetSelected(ViewModel.AutoScrollToIndex);
                    break;
            }
        }

        protected async void LoadTabCategories()
        {
            TabControl.CreateTabs(ViewModel.Categories);
            // The selection resets to the first category each time the category list is replaced.
            await TabControl.SetSelected(0);
        }

        protected void LoadMoviesGrid()
        {
            // Clearing first makes each call replace the grid rather than append to it, and also
            // removes an earlier empty-state label.
            MoviesGrid.Children.Clear();

            int row = 0;
            int column = 0;

            if (ViewModel.MoviesForCategory.Count > 0)
            {

                for (var i = 0; i < ViewModel.MoviesForCategory.Count; i++)
                {
                    var movieItemView = new MovieItemView();

                    MovieMetaData movieMetaData = ViewModel.MoviesForCategory[i];
                    movieItemView.BindingContext = movieMetaData;

                    // Each tile passes its own movie as the parameter of both shared commands, so
                    // the command knows which movie was pressed or tapped.
                    TouchEffect.SetLongPressCommand(movieItemView.Content, ViewModel.LongPressedCommand);
                    TouchEffect.SetLongPressCommandParameter(movieItemView.Content, movieMetaData);

                    TouchEffect.SetCommand(movieItemView.Content, ViewModel.MovieItemTappedCommand);
                    TouchEffect.SetCommandParameter(movieItemView.Content, movieMetaData);

                    MoviesGrid.Children.Add(movieItemView, column, row);

                    column++;
                    // After the third tile in a row, column wraps to 0 and the next tile starts a
                    // new row.
                    if (column >= MoviesPerRow)
                    {
                        column = 0;
                        row++;
                    }
                }

            }
            else
            {
                ThemeLabel noMoviesLabel = new ThemeLabel
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    LabelStyle = ThemeLabelStyle.Regular14,
                    Text = ViewModel?.NoMoviesForCategoryText,
                    Margin = new Thickness(10, 0, 0, 0)
                };

                noMoviesLabel.SetValue(Grid.RowProperty, 0);
                noMoviesLabel.SetValue(Grid.ColumnProperty, 0);
                // A span of 3 matches MoviesPerRow, so the label covers the whole first row.
                noMoviesLabel.SetValue(Grid.ColumnSpanProperty, 3);

                MoviesGrid.Children.Add(noMoviesLabel);
            }


        }

        async void TabSelectionChanged(object sender, TabSelectionChangedArgs e)
        {
            // Existing tiles get the placeholder poster and an empty title, so the previous
            // category's posters are not shown while the new list loads.
            foreach (View view in MoviesGrid.Children)
            {
                if (view is MovieItemView movieItemview)
                {
                    movieItemview.MoviePosterImage.Source = (ImageSource)App.Current.NamedResources.posterPlaceholder;
                    movieItemview.MovieTitleLabel.Text = string.Empty;
                }
            }

            // NewTabIndex indexes Categories directly, so the tabs must keep the order in which
            // CreateTabs received the list.
            await ViewModel.LoadMoviesForSelectedCategory(ViewModel.Categories[e.NewTabIndex]);
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "BackgroundColor")
            {
                // The effect list is cleared before the shadow is added again, so repeated
                // background changes leave one shadow effect, not several.
                TryAgainStack.Effects.Clear();
                TryAgainStack.Effects.Add(new ViewShadowEffect());
            }
        }

        public void ScrollToTop()
        {
            // The scroll task is not awaited, so this method returns before the animation ends.
            ScrollView.ScrollToAsync(0, 0, true);
        }
    }
}
