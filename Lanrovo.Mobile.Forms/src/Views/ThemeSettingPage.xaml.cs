/*
 * Lets the user pick a dark theme setting of on, off or follow the system, and shows the choice as
 * radio images. Each tap handler maps to true, false or null and passes it to ChangeThemeSetting.
 * ChangeThemeSetting stores the value in Settings.DarkThemeOn, reapplies the app theme, redraws
 * the radios and records the action through the view model. When OS theming is unsupported, the
 * system-default row is hidden and only two radios take part.
 */
using Microsoft.AppCenter.Analytics;
using System;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class ThemeSettingPage : TalvabexContentPage<ViewModels.ThemeSettingViewModel>
    {
        public ThemeSettingPage()
        {
            InitializeComponent();

            // Without OS theming there is no system theme to follow, so the null option is hidden.
            // A null setting then shows as Off in SetRadioImages.
            if (!App.Current.OSThemingSupported)
            {
                UseSystemDeafultGrid.IsVisible = false;
            }

            SetRadioImages();
        }

        void OnTapped(object sender, EventArgs e)
        {
            ChangeThemeSetting(true);
        }

        void OffTapped(object sender, EventArgs e)
        {
            ChangeThemeSetting(false);
        }

        void UseSystemDefaultTapped(object sender, EventArgs e)
        {
            ChangeThemeSetting(null);
        }

        void ChangeThemeSetting(bool? darkOn)
        {
            // The setting is stored before ApplyTheme so the theme is applied from the new value.
            // The radios are then redrawn from that same value.
            Settings.DarkThemeOn = darkOn;
            App.Current.ApplyTheme();
            SetRadioImages();
            ViewModel.TrackThemeAction();
        }

        void SetRadioImages()
        {
            if (!App.Current.OSThemingSupported)
            {
                // In two-option mode, null and false both select Off, so one of the two visible
                // radios is always on.
                if (Settings.DarkThemeOn != null && (bool)Settings.DarkThemeOn)
                {
                    // SetDynamicResource binds by resource key, so the image follows any later
                    // replacement of that resource.
                    DarkOnRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOnImage");
                    DarkOffRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
                }
                else
                {
                    DarkOnRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
                    DarkOffRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOnImage");
                }
            }
            else
            {
                // Three-way case: true selects On, false selects Off and null selects system
                // default. Exactly one radio gets radioOnImage.
                if (Settings.DarkThemeOn != null && (bool)Settings.DarkThemeOn)
                {
                    DarkOnRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOnImage");
                    DarkOffRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
                    UseSystemDefaultRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
                }
                else if (Settings.DarkThemeOn != null && (bool)!Settings.DarkThemeOn)
                {
                    DarkOnRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
                    DarkOffRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOnImage");
                    UseSystemDefaultRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
                }
                else
                {
                    DarkOnRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
                    DarkOffRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
                    UseSystemDefaultRadioImageButton.SetDynamicResource(ImageButton.SourceProperty, "radioOnImage");
                }
            }
        }
    }
}
