using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// A tabbed page that holds a view model like the app's other pages.
    /// </summary>
    public class TalvabexTabbedNavPage<TViewModel> : TabbedPage, ITalvabexView<TViewModel>
        where TViewModel : class, ITalvabexViewModel
    {
        private TViewModel _viewModel;

        public TViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                BindingContext = value;
                OnViewModelSet();
            }
        }

        ITalvabexViewModel ITalvabexView.ViewModel => ViewModel;

        /// <summary>
        /// Raised by the platform when the tab already shown is tapped again.
        /// </summary>
        public event EventHandler PageReselected;

        public void SendPageReselected() => PageReselected?.Invoke(this, EventArgs.Empty);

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
}
