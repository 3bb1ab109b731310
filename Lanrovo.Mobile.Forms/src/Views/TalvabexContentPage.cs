using System;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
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
        public TalvabexContentPage()
        {
        }

        /// <summary>
        /// For pages that change the screen's brightness.
        /// </summary>
        public TalvabexContentPage(IDeviceBrightnessService deviceBrightnessService)
        {
            DeviceBrightnessService = deviceBrightnessService;
        }

        protected IDeviceBrightnessService DeviceBrightnessService { get; }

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

        /// <summary>
        /// When set, the platform's back button runs CustomBackButtonAction instead of popping.
        /// </summary>
        public bool EnableBackButtonOverride { get; set; }

        public Action CustomBackButtonAction { get; set; }

        /// <summary>
        /// Back on the first page of a modal closes the modal as its Close button does, so the
        /// navigation service forgets it and its view models stop.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (EnableBackButtonOverride)
            {
                CustomBackButtonAction?.Invoke();
                return true;
            }
            var navigationService = App.Current.NavigationService;
            if (navigationService.ModalNavigationExists && navigationService.IsRoot && navigationService.ActivePage == this)
            {
                _ = navigationService.DismissModal();
                return true;
            }
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// Pages show the search button in their toolbar unless they hide it.
        /// </summary>
        public bool HideOmniSearch { get; set; }

        /// <summary>
        /// Shows the notifications button in the toolbar.
        /// </summary>
        public bool ShowNotificationIcon { get; set; }

        /// <summary>
        /// Full brightness while the page shows, for a code to be scanned.
        /// </summary>
        public bool SetScreenMaxBrightness { get; set; }

        private ToolbarItem _notificationToolbarItem;
        private ToolbarItem _searchToolbarItem;

        /// <summary>
        /// The notifications button shows whether unviewed notifications wait.
        /// </summary>
        protected void SetNotificationToolbarImage(bool hasUnviewedNotifications)
        {
            if (_notificationToolbarItem != null)
            {
                _notificationToolbarItem.IconImageSource = hasUnviewedNotifications ? App.Current.NamedResources.notificationOn : App.Current.NamedResources.notificationOff;
            }
        }

        private void AddToolbarItems()
        {
            var navigationService = App.Current.NavigationService;
            if (ShowNotificationIcon && _notificationToolbarItem == null)
            {
                _notificationToolbarItem = new ToolbarItem { Text = "Notifications", IconImageSource = App.Current.NamedResources.notificationOff };
                _notificationToolbarItem.Clicked += async (sender, e) => await navigationService.Navigate<NotificationsViewModel>();
                ToolbarItems.Add(_notificationToolbarItem);
            }
            if (!HideOmniSearch && _searchToolbarItem == null)
            {
                _searchToolbarItem = new ToolbarItem { Text = "Search" };
                _searchToolbarItem.Clicked += async (sender, e) => await navigationService.NavigateModal<OmniSearchViewModel>();
                ToolbarItems.Add(_searchToolbarItem);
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

        protected virtual void OnAppLifeCycleEvent(object recipient, AppLifeCycleEventMessage message)
        {
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            AddToolbarItems();
            if (SetScreenMaxBrightness)
            {
                DeviceBrightnessService.CacheBrightness();
                DeviceBrightnessService.SetMaxBrightness();
            }
            (ViewModel as TalvabexViewModel)?.OnAppearing();
            InAppMessageMgr.Instance.ShowMessageForPage(ViewModel as TalvabexViewModel);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (SetScreenMaxBrightness)
            {
                DeviceBrightnessService.RestoreBrightness();
            }
        }
    }

    public class TalvabexContentPage<TViewModel> : TalvabexContentPage, ITalvabexView<TViewModel>
        where TViewModel : class, ITalvabexViewModel
    {
        public TalvabexContentPage()
        {
        }

        public TalvabexContentPage(IDeviceBrightnessService deviceBrightnessService) : base(deviceBrightnessService)
        {
        }

        public new TViewModel ViewModel
        {
            get => base.ViewModel as TViewModel;
            set => base.ViewModel = value;
        }

        protected override bool IsViewModel(object bindingContext) => bindingContext is TViewModel;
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
