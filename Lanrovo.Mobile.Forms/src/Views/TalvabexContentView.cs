using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Base of the app's views inside pages; the parent page or a template hands it its view model.
    /// </summary>
    public class TalvabexContentView : ContentView, ITalvabexView
    {
        /// <summary>
        /// The view model is the binding context, whether the view creator sets it or a template
        /// or parent hands it down.
        /// </summary>
        public ITalvabexViewModel ViewModel
        {
            get => BindingContext as ITalvabexViewModel;
            set => BindingContext = value;
        }

        protected virtual bool IsViewModel(object bindingContext) => bindingContext is ITalvabexViewModel;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (IsViewModel(BindingContext))
            {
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

        protected override bool IsViewModel(object bindingContext) => bindingContext is TViewModel;
    }
}
