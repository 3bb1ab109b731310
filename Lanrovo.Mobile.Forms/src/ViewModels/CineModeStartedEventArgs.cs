/*
 * Carries the moment a CineMode session began to handlers of CineModeViewModel.CineModeStarted.
 */
using System;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class CineModeStartedEventArgs : EventArgs
    {
        /// <summary>
        /// DateTime that CineMode first activated
        /// </summary>
        public DateTime CineModeStartTime { get; set; }

        public CineModeStartedEventArgs(DateTime cineModeStartTime)
        {
            this.CineModeStartTime = cineModeStartTime;
        }
    }
}
