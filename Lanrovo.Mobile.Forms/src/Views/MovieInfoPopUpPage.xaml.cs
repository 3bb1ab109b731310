using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Quick view of a movie, opened by a long press on a poster. The caller sets a
    /// MovieInfoPopupViewModel as BindingContext; its commands close the popup themselves.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieInfoPopUpPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public MovieInfoPopUpPage()
        {
            InitializeComponent();
        }
    }
}
