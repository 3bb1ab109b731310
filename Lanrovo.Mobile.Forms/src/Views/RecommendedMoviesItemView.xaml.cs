/*
 * Code-behind for a compiled XAML content view that loads its layout and keeps a typed reference
 * to its binding context when that context is a RecommendedMoviesItemViewModel.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendedMoviesItemView : TalvabexContentView
    {
        /// <summary>
        /// Keeps its previous value, or null, when the binding context changes to any other type.
        /// </summary>
        RecommendedMoviesItemViewModel _recommendedItemViewModel;

        public RecommendedMoviesItemView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext is RecommendedMoviesItemViewModel)
            {
                _recommendedItemViewModel = BindingContext as RecommendedMoviesItemViewModel;
            }
        }
    }
}
