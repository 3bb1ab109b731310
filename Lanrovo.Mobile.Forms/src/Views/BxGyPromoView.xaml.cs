/*
 * A list cell whose layout comes from compiled XAML markup, which the constructor loads.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.ViewModels;
using SkiaSharp;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BxGyPromoView : ViewCell
    {

        public BxGyPromoView()
        {
            // Builds the controls declared in the paired XAML; named elements stay null until this
            // call returns.
            InitializeComponent();


        }
    }
}
