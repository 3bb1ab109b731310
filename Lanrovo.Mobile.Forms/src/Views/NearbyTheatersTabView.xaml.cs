namespace Lanrovo.Mobile.Forms.Views
{
    using System.Runtime.CompilerServices;
    using Lanrovo.Mobile.Forms.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class NearbyTheatersTabView : TalvabexContentView<NearbyTheatersViewModel>, ITalvabexScrollableView
    {
        public NearbyTheatersTabView()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // When the theme's backgroundColor resource changes, the shadow effect is rebuilt so
            // it is drawn against the new colors. Clearing first keeps exactly one shadow effect
            // on the frame.
            // The root's colour is set while the page is built, before TryAgainStack exists.
            if (propertyName == nameof(BackgroundColor) && TryAgainStack is Frame tryAgainContainer)
            {
                tryAgainContainer.Effects.Clear();
                tryAgainContainer.Effects.Add(new Lanrovo.Mobile.Forms.Effects.ViewShadowEffect());
            }
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (ViewModel != null)
            {
                // The nested view binds to the child view model, not to this tab's view model,
                // whichever of these two paths sets it.
                this.LocateSearchNearByTheatersView.BindingContext = ViewModel.LocateSearchTheatersViewModel;
            }
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            this.LocateSearchNearByTheatersView.BindingContext = ViewModel.LocateSearchTheatersViewModel;
        }

        public override void Stop()
        {
            // The nested view is stopped before this view's own stop logic runs.
            this.LocateSearchNearByTheatersView.Stop();
            base.Stop();
        }

        public void ScrollToTop()
        {
            ScrollView.ScrollToAsync(0, 0, true);
        }
    }
}
