/*
 * Builds the transaction view from XAML, then sets the circle image transformation's border from
 * app resources.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Transformations;
using Lanrovo.Mobile.Forms.Extensions;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SIATTransactionView : TalvabexContentView<SIATTransactionViewModel>
    {
        public SIATTransactionView()
        {
            // Runs first so the XAML-named transformation exists before its border is set.
            InitializeComponent();

            ApplyBorderToCircleImage();
        }

        private void ApplyBorderToCircleImage()
        {
            // Any other resource type leaves the border settings untouched.
            if (App.Current.Resources["CircleImageBorderSize"] is OnPlatform<double> resource)
            {
                // OnPlatform converts implicitly to the current platform's value.
                ConcessionImageCircleTransformation.BorderSize = resource;
                ConcessionImageCircleTransformation.BorderHexColor = App.Current.NamedResources.historyImageBorderColor.GetHexValue();
            }
        }
    }
}
