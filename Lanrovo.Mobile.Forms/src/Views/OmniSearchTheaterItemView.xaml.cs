/*
 * Shows one theater search result: each binding-context change resets the theater image from the
 * view model, falling back to a shared placeholder, and a tap forwards to the view model's
 * selection command.
 */
using System;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class OmniSearchTheaterItemView : TalvabexContentView<TheaterItemViewModel>
    {
        public OmniSearchTheaterItemView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The same placeholder covers loading, load failure and the no-URL case.
            var defaultImage = App.Current.NamedResources.theaterPlaceholderImage;

            TheaterImage.ErrorPlaceholder = defaultImage;
            TheaterImage.LoadingPlaceholder = defaultImage;

            // A null or empty URL shows the placeholder directly.
            if (!string.IsNullOrEmpty(this.ViewModel.TheaterImageUrl))
            {
                TheaterImage.Source = this.ViewModel.TheaterImageUrl;
            }
            else
            {
                TheaterImage.Source = defaultImage;
            }
        }

        protected void OnTheaterTapped(object sender, EventArgs args)
        {
            // The command runs with a null parameter.
            this.ViewModel.TheaterSelectedCommand.Execute(null);
        }
    }
}
