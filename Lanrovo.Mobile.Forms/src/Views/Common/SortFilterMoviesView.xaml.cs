/*
 * Shows a sort-option page whose three image buttons act as a single-choice radio group. Each
 * handler shows its own button as on and the other two as off. On each appearance the page re-runs
 * the handler that matches ViewModel.UserSelectedSortType, and any exception is logged through
 * MobileApp.Instance.LogException rather than thrown.
 */
using System;
using Lanrovo.Mobile.Forms.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SortFilterMoviesView : TalvabexContentPage<ViewModels.SortFilterMoviesViewModel>
    {
        public SortFilterMoviesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wraps base view-model setup so that a failure is logged instead of propagating.
        /// </summary>
        protected override void OnViewModelSet()
        {
            try
            {
                base.OnViewModelSet();
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }

        protected override void OnAppearing()
        {
            // Sits outside the try block, so exceptions from base appearance handling are not
            // caught here.
            base.OnAppearing();
            
            try
            {
                if (ViewModel is not null)
                {
                    // Handlers are called with null sender and args, which they never read. A sort
                    // type outside these three cases leaves the images unchanged.
                    switch (ViewModel.UserSelectedSortType)
                    {
                        case SortType.Popular:
                            PopularRadioImageButtonOnTapped(null, null);
                            break;

                        case SortType.Alphabetical:
                            AlphabeticalRadioImageButtonOnTapped(null, null);
                            break;

                        case SortType.ReleaseDate:
                            ReleaseDateRadioImageButtonOnTapped(null, null);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }

        /// <summary>
        /// SetDynamicResource keeps each image following its resource key if that resource entry is
        /// replaced later.
        /// </summary>
        private void PopularRadioImageButtonOnTapped(object sender, EventArgs e)
        {
            PopularRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOnImage");
            ReleaseDateRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
            AlphabeticalRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
        }

        /// <summary>
        /// Same pattern as the Popular handler, with Release Date as the selected button.
        /// </summary>
        private void ReleaseDateRadioImageButtonOnTapped(object sender, EventArgs e)
        {
            ReleaseDateRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOnImage");
            PopularRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
            AlphabeticalRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
        }

        /// <summary>
        /// Same pattern, with Alphabetical as the selected button.
        /// </summary>
        private void AlphabeticalRadioImageButtonOnTapped(object sender, EventArgs e)
        {
            AlphabeticalRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOnImage");
            PopularRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
            ReleaseDateRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
        }
    }
}
