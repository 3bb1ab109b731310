using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Sent on every stop; Status separates success from failure, and CineModeViewModel sets
    /// ServiceException only on its failure path.
    /// </summary>
    public class CineModeStoppedEventArgs : EventArgs
    {
        /// <summary>
        /// DateTime that cinemode was initially activated
        /// </summary>
        public DateTime CineModeStartTime { get; private set; }

        /// <summary>
        /// DateTime when cinemode was stopped for some reason (either failure or user initiated)
        /// </summary>
        public DateTime CineModeStoppedTime { get; private set; }

        /// <summary>
        /// Reason user stopped CineMode, if the status is failed
        /// </summary>
        public CancelCineModeReason Reason { get; set; }

        /// <summary>
        /// CineModeResult
        /// </summary>
        public CineModeResult Status { get; private set; }

        /// <summary>
        /// List of rewards earned, if any
        /// </summary>
        public List<CineModeReward> RewardsEarned { get; private set; }

        /// <summary>
        /// Exception returned by service call, if any
        /// </summary>
        public Exception ServiceException { get; private set; }

        /// <summary>
        /// Event that caused cancellation
        /// </summary>
        public string EventThatCausedCancellation { get; private set; }

        /// <summary>
        /// RewardsEarned defaults to null rather than an empty list, and
        /// EventThatCausedCancellation to an empty string; readers should handle both.
        /// </summary>
        public CineModeStoppedEventArgs(
            DateTime cineModeStartedTime,
            DateTime cineModeStoppedTime,
            CancelCineModeReason reason,
            CineModeResult status,
            List<CineModeReward> reward = null,
            Exception error = null,
            string eventThatCausedCancellation = "")
        {
            CineModeStartTime = cineModeStartedTime;
            CineModeStoppedTime = cineModeStoppedTime;
            // Unlike the other properties, Reason stays settable after construction.
            Reason = reason;
            Status = status;
            RewardsEarned = reward;
            ServiceException = error;
            EventThatCausedCancellation = eventThatCausedCancellation;
        }
    }
}
