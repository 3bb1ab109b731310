using System;
using System.ComponentModel;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// Custom ListView for centralising all ListView specific code (iOS or Android) relevant to this project
    /// </summary>
    public class TalvabexListView : Xamarin.Forms.ListView
    {
        /// <summary>
        /// Event used by <see cref="ScrollToTop"/>. 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler<EventArgs> ScrollToTopRequest;

        /// <summary>
        /// Talvabex ListView constructor
        /// </summary>
        public TalvabexListView()
        { }

        /// <summary>
        /// Request the list to scroll to the top
        /// </summary>
        public void ScrollToTop() => this.ScrollToTopRequest?.Invoke(this, EventArgs.Empty);
    }
}
