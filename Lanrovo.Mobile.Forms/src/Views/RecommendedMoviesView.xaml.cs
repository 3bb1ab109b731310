/*
 * Binds a carousel to its view model's busy state: once the view model is set, the view listens to
 * PropertyChanged, swaps the carousel's items on each IsBusy change, and stops listening in Stop.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class RecommendedMoviesView : TalvabexContentView<ViewModels.RecommendedMoviesViewModel>
    {
        public RecommendedMoviesView()
        {
            InitializeComponent();
            RecommendedCarousel.Loop = false;
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // Removed again in Stop; each call without a matching Stop adds one more handler.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        public override void Stop()
        {
            base.Stop();
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.IsBusy))
            {
                if (!ViewModel.IsBusy)
                {
                    // Items are assigned only when loading ends; while busy the source stays null.
                    RecommendedCarousel.ItemsSource = ViewModel.RecommendedMoviesItems;
                }
                else
                {
                    RecommendedCarousel.ItemsSource = null;
                }

                // Loop is true only while busy, and false once items are shown, matching the
                // constructor.
                RecommendedCarousel.Loop = ViewModel.IsBusy;

            }
        }
    }
}
