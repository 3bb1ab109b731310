using System;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// TalvabexWebView navigated event arguments
    /// </summary>
    public class TalvabexWebNavigatedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets a boolean indicating if it the webview component is going back
        /// </summary>
        public bool CanGoBack { get; protected set; }
        /// <summary>
        /// Gets current caller machine theme
        /// </summary>
        public AppTheme CurrentTheme { get; protected set; }
        /// <summary>
        /// Gets a EventHandler to change the cancel button text
        /// </summary>
        public EventHandler OnCanGoBackAction { get; protected set; }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="canGoBack">Current navigator state to go back</param>
        /// <param name="currentTheme">Current theme</param>
        /// <param name="onCanGoBack">EventHandler to change the cancel button text</param>
        public TalvabexWebNavigatedEventArgs(bool canGoBack, AppTheme currentTheme, EventHandler onCanGoBack)
        {
            // Values are stored as given; the setters are protected, so only this class or a
            // subclass can change them after construction. The handler may be null, so check it
            // before invoking.
            CanGoBack = canGoBack;
            CurrentTheme = currentTheme;
            OnCanGoBackAction = onCanGoBack;
        }
    }
}
