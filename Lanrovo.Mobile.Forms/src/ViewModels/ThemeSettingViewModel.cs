using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Teal;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Dark mode on, off, or following the device. The page stores the choice in
    /// Settings.DarkThemeOn and applies it; this reports the change.
    /// </summary>
    public class ThemeSettingViewModel : TalvabexViewModel
    {
        public ThemeSettingViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Dark Mode";
            InAppMessagePageName = "ThemeSetting";
            AutoTrackTealiumPageView = true;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            Analytics?.MeasureScreen(AnalyticsScreenNames.ThemeSetting);
        }

        /// <summary>
        /// "System" while the device decides, else the theme now shown.
        /// </summary>
        private static string SelectedSettingCaption =>
            Settings.DarkThemeOn == null ? "System" : App.Current.SelectedThemeCaption;

        /// <summary>
        /// Called by the page after each choice. Tracking errors are swallowed so analytics can't
        /// interrupt the page.
        /// </summary>
        public void TrackThemeAction()
        {
            try
            {
                var data = new Dictionary<string, string>
                {
                    { AnalyticsActions.ThemeChanged, SelectedSettingCaption }
                };
                Analytics?.MeasureEvent(AnalyticsCategory.Theme, data);

                var teal = new Dictionary<string, object>();
                teal.SafeAdd("theme_changed", SelectedSettingCaption.ToLower());
                TealiumService.TrackEvent("theme", teal);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
    }
}
