/*
 * Code-behind for a view that, after each binding context change under the light theme, gives its
 * circular movie-image transformation a border sized and colored from app-wide resources.
 */
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DFBOscarWeekPassesView : ContentView
    {
        public DFBOscarWeekPassesView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Other themes skip this, leaving the transformation's border settings untouched.
            if (App.Current.SelectedTheme == AppTheme.Light)
            {
                ApplyBorderToCircleImage();
            }
        }

        private void ApplyBorderToCircleImage()
        {
            // The border is applied only when this resource is an OnPlatform<double>; any other
            // type leaves both size and color unset.
            if (App.Current.Resources["CircleImageBorderSize"] is OnPlatform<double> borderSize)
            {
                MovieImageCircleTransformation.BorderSize = borderSize;

                MovieImageCircleTransformation.BorderHexColor = App.Current.NamedResources.historyImageBorderColor.GetHexValue();
            }
        }
    }
}
