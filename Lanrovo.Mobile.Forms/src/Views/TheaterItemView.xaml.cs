/*
 * Shows one theater item, passes taps on the item and on its star to the view model's commands,
 * and switches the star between two resource keys by IsFavorite. The star is set on construction
 * with a model and again whenever a Text change reaches the handler.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.ComponentModel;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TheaterItemView : TalvabexContentView<TheaterItemViewModel>
    {
        private const string favImage = "favoriteImage";
        private const string unfavImage = "unfavoriteImage";

        public TheaterItemView()
        {
            InitializeComponent();
        }

        public TheaterItemView(TheaterItemViewModel model)
        {
            InitializeComponent();

            ViewModel = model;
            // The parameterless constructor sets neither a view model nor the star image.
            SetFavoriteImage();

        }

        private void OnFavoriteTapped(object sender, EventArgs args)
        {
            ViewModel.ToggleFavorite.Execute(null);
        }

        private void SetFavoriteImage()
        {
            if(ViewModel.IsFavorite)
            {
                // A dynamic resource follows later changes to the resource under this key.
                starImage.SetDynamicResource(Image.SourceProperty, favImage);
            }
            else
            {
                starImage.SetDynamicResource(Image.SourceProperty, unfavImage);
            }
        }

        protected void OnTheaterTapped(object sender, EventArgs args)
        {
            ViewModel.TheaterSelectedCommand.Execute(null);
        }

        void OnFavoriteTextChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to any other property leave the star unchanged.
            if (e.PropertyName == "Text")
            {
                SetFavoriteImage();
            }
        }
    }
}
