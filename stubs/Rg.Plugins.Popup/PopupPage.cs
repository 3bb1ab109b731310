// Stand-in for the Rg.Plugins.Popup package (not served here): PopupPage, a ContentPage shown above the app's pages.
using System;
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    /// <summary>
    /// A page that PopupNavigation shows above the navigation stack. The app's popups derive
    /// from it and set CloseWhenBackgroundIsClicked, BackgroundColor and Animation.
    /// </summary>
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(MoveAnimation), typeof(PopupPage));

        public bool CloseWhenBackgroundIsClicked
        {
            get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
            set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
        }

        /// <summary>How the popup would slide in and out on a phone; kept only.</summary>
        public MoveAnimation Animation
        {
            get => (MoveAnimation)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

#pragma warning disable CS0067 // A tap outside the popup raises it on a phone; nothing here taps the background.
        public event EventHandler BackgroundClicked;
#pragma warning restore CS0067
    }
}
