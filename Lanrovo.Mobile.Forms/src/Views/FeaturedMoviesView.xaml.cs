/*
 * Hosts a movie list whose tapped items open a detail screen. Two bindable properties hold a
 * parent ScrollView and a parent ListView, both defaulting to null. The tap handler reads the
 * tapped view's movie and asks the view model to navigate to movie details. It then reports a
 * click-through for each flag the movie carries.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.DataTemplates;
using System;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.CustomElements;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class FeaturedMoviesView : TalvabexContentView<FeaturedMoviesViewModel>
    {
        #region Bindable Properties
        /// <summary>
        /// The getter casts the stored value, so it returns null until a ScrollView is assigned or
        /// bound.
        /// </summary>
        public ScrollView ParentScrollView
        {
            get { return (ScrollView)GetValue(ParentScrollViewProperty); }
            set { SetValue(ParentScrollViewProperty, value); }
        }

        /// <summary>
        /// OneWay binding pushes source values into this view but never writes changes back to the
        /// source.
        /// </summary>
        public static readonly BindableProperty ParentScrollViewProperty =
            BindableProperty.Create("ParentScrollView", typeof(ScrollView), typeof(FeaturedMoviesView), null, BindingMode.OneWay);

        public ListView ParentListView
        {
            get { return (ListView)GetValue(ParentListViewProperty); }
            set { SetValue(ParentListViewProperty, value); }
        }

        public static readonly BindableProperty ParentListViewProperty =
            BindableProperty.Create("ParentListView", typeof(ListView), typeof(FeaturedMoviesView), null, BindingMode.OneWay);
        #endregion

        public FeaturedMoviesView()
        {
            InitializeComponent();
        }

        void Handle_ItemTapped(object sender, System.EventArgs e)
        {
            // Only a TalvabexContentView sender whose BindingContext is a BasicMovie opens
            // details; any other sender or context is ignored.
            var root = sender as TalvabexContentView;
            if (root != null)
            {
                var movie = root.BindingContext as BasicMovie;
                if (movie != null)
                {
                    // The detail parameters pair the tapped movie's id with this view model's
                    // theater and the app-wide selected date.
                    ViewModel.Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(new MovieDetailViewModel.Parameters
                    {
                        LanrovoId = movie.LanrovoId,
                        Theater = ViewModel.Theater,
                        SelectedDate = MobileApp.Instance.SelectedDate
                    }, true);
                    // The flags are checked separately, after navigation, so a movie that is both
                    // recommended and trending sends both events.
                    if (movie.FlagRecommended)
                    {
                        ViewModel.SendRecommendedMovieClickThru();
                    }
                    if (movie.FlagTrending)
                    {
                        ViewModel.SendTrendingdMovieClickThru();
                    }
                }
            }
        }
    }
}
