using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Base of the app's views inside pages; the parent page or a template hands it its view model.
    /// </summary>
    public class TalvabexContentView : ContentView, ITalvabexView
    {
        private ITalvabexViewModel _viewModel;

        public ITalvabexViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                BindingContext = value;
                OnViewModelSet();
            }
        }

        protected virtual void OnViewModelSet()
        {
        }

        public virtual void Stop()
        {
        }

        public virtual void ApplyTheme(AppTheme theme)
        {
        }
    }

    public class TalvabexContentView<TViewModel> : TalvabexContentView, ITalvabexView<TViewModel>
        where TViewModel : class, ITalvabexViewModel
    {
        public new TViewModel ViewModel
        {
            get => base.ViewModel as TViewModel;
            set => base.ViewModel = value;
        }
    }
}
