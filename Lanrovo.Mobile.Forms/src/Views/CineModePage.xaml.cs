/*
 * Dims the screen while cine mode is on, restores it when cine mode stops, and hides the dismiss
 * button in between. The constructor registers for app lifecycle messages. OnViewModelSet hooks
 * the view model's start and stop events and initializes the cine mode service with this page.
 * Stop undoes all three. Back presses never use default navigation.
 */
using System;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CineModePage : TalvabexContentPage<CineModeViewModel>
    {
        /// <summary>
        /// Brightness cap for cine mode, which only ever lowers brightness: 0.8 becomes 0.25, while
        /// 0.1 stays 0.1.
        /// </summary>
        public const float CineModeBrightness = 0.25f;
        private readonly ICineModeService _cineModeService;

        public CineModePage(ICineModeService cineModeService, IDeviceBrightnessService deviceBrightnessService) : base(deviceBrightnessService)
        {
            _cineModeService = cineModeService;
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            WeakReferenceMessenger.Default.Register<AppLifeCycleEventMessage>(this, OnAppLifeCycleEvent);
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            ViewModel.CineModeStarted += OnCineModeStarted;
            ViewModel.CineModeStopped += OnCineModeStopped;
            _cineModeService.Initialize(this);
        }

        protected override void OnAppLifeCycleEvent(object recipient, AppLifeCycleEventMessage message)
        {
            // The device brightness may have risen while the app was in the background, so on
            // resume it is capped again.
            if (message.EventThatHappened == AppLifeCycleEvent.OnResume && ViewModel.CineModeIsOn &&
                DeviceBrightnessService.GetBrightness() > CineModeBrightness)
            {
                DeviceBrightnessService.SetBrightness(CineModeBrightness);
            }
        }

        public override void Stop()
        {
            // Releasing the messenger registration and event handlers stops this page from
            // reacting after it stops.
            WeakReferenceMessenger.Default.Unregister<AppLifeCycleEventMessage>(this);
            _cineModeService.CleanUp();
            ViewModel.CineModeStarted -= OnCineModeStarted;
            ViewModel.CineModeStopped -= OnCineModeStopped;
            base.Stop();
        }

        private void OnCineModeStarted(object sender, CineModeStartedEventArgs e)
        {
            if (DeviceBrightnessService.GetBrightness() > CineModeBrightness)
            {
                DeviceBrightnessService.SetBrightness(CineModeBrightness);
            }

            // Disabling the button and setting its opacity to zero keeps it invisible and
            // untappable during cine mode.
            DismissImageButton.IsEnabled = false;
            DismissImageButton.Opacity = 0;
        }

        private void OnCineModeStopped(object sender, CineModeStoppedEventArgs e)
        {
            DeviceBrightnessService.RestoreBrightness();
            DismissImageButton.IsEnabled = true;
            DismissImageButton.Opacity = 1;
        }

        protected override bool OnBackButtonPressed()
        {
            if (ViewModel.CineModeIsOn)
            {
                ViewModel.ShowAlert("", "Please turn off CineMode prior to leaving the screen.",
                    "OK");
                // Returning true consumes the back press, so the alert shows and the page stays.
                return true;
            }

            // Dismissal goes through the view model, and returning true still blocks default back
            // navigation.
            ViewModel.DismissModal();
            return true;
        }

        private void DismissClicked(object sender, EventArgs e)
        {
            this.ViewModel.DismissModal();
        }
    }
}
