using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Header control that asks for the device location and searches near it. The page assigns
    /// ViewModel (the movies list passes its LocateSearchTheatersViewModel, as does the movie
    /// detail page), which also becomes the BindingContext.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocateSearchView : TalvabexContentView
    {
        public LocateSearchView()
        {
            InitializeComponent();
        }
    }
}
