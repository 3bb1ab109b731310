using System;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// Event data container for the TalvabexWebView
    /// Receives the following args
    /// Received Error
    /// Caught Internal Exception
    /// page URL
    /// mobile platform
    /// </summary>
    public class TalvabexWebViewErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Received error code
        /// </summary>
        public long ErrorCode { get; protected set; }
        /// <summary>
        /// Received error message
        /// </summary>
        public string ErrorMessage { get; protected set; }
        /// <summary>
        /// Current url
        /// </summary>
        public string Url { get; protected set; }
        /// <summary>
        /// Caught exception type
        /// </summary>
        public Exception CaughtException { get; protected set; }
        /// <summary>
        /// Current platform type
        /// </summary>
        public string Platform { get; protected set; }

        /// <summary>
        /// Class constructor and args setter
        /// </summary>
        /// <param name="errorCode">Received error code</param>
        /// <param name="errorMessage">Received error message</param>
        /// <param name="url">Current url</param>
        /// <param name="platform">Current platform type</param>
        /// <param name="caughtException">Caught exception type</param>
        public TalvabexWebViewErrorEventArgs(long errorCode, string errorMessage, string url, string platform, Exception caughtException = null)
        {
            // Every value is stored unchecked, so the message, url, platform or exception may be
            // null. The exception defaults to null when the error came from the platform rather
            // than from a caught exception.
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
            Url = url;
            // Platform is a plain string, so handlers cannot rely on a fixed set of values.
            Platform = platform;
            CaughtException = caughtException;
        }
    }
}
