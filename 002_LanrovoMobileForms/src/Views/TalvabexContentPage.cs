using System;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Base of the app's pages: holds the view model as the binding context and forwards the
    /// page's appearing to it.
    /// </summary>
    public class TalvabexContentPage : ContentPage, ITalvabexView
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

        /// <summary>
        /// When set, the platform's back button runs CustomBackButtonAction instead of popping.
        /// </summary>
        public bool EnableBackButtonOverride { get; set; }

        public Action CustomBackButtonAction { get; set; }

        public bool HideOmniSearch { get; set; }

        protected virtual void OnViewModelSet()
        {
        }

        public virtual void Stop()
        {
        }

        public virtual void ApplyTheme(AppTheme theme)
        {
        }

        protected virtual void OnAppLifeCycleEvent(object recipient, AppLifeCycleEventMessage message)
        {
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            (ViewModel as TalvabexViewModel)?.OnAppearing();
        }
    }

    public class TalvabexContentPage<TViewModel> : TalvabexContentPage, ITalvabexView<TViewModel>
        where TViewModel : class, ITalvabexViewModel
    {
        public new TViewModel ViewModel
        {
            get => base.ViewModel as TViewModel;
            set => base.ViewModel = value;
        }
    }

    /// <summary>
    /// A page with entries: moves its content above the keyboard while the keyboard shows.
    /// </summary>
    public class TalvabexEntryPage<TViewModel> : TalvabexContentPage<TViewModel>
        where TViewModel : class, ITalvabexViewModel
    {
        protected void SetupEntryScrolling(ScrollView scrollView, int keyboardPadding)
        {
            var padding = scrollView.Padding;
            WeakReferenceMessenger.Default.Register<KeyboardToggledMessage>(this, (r, message) =>
            {
                scrollView.Padding = message.IsDisplayed
                    ? new Thickness(padding.Left, padding.Top, padding.Right, padding.Bottom + message.KeyboardHeight + keyboardPadding)
                    : padding;
            });
        }

        public override void Stop()
        {
            base.Stop();
            WeakReferenceMessenger.Default.Unregister<KeyboardToggledMessage>(this);
        }
    }
}
