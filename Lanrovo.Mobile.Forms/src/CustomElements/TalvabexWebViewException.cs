using Lanrovo.Framework.Enums;
using System;
using System.Collections.Generic;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// Class to handle the webview error codes
    /// </summary>
    public class TalvabexWebViewException : MobileException
    {
        /// <summary>
        /// Last received webview exception message 
        /// </summary>
        public string WebViewErrorMessage { get; protected set; }

        /// <summary>
        /// Last received webview exception code
        /// </summary>
        public long WebViewErrorCode { get; protected set; }

        /// <summary>
        /// Last known webview page url
        /// </summary>
        public string WebViewUrl { get; protected set; }
        /// <summary>
        /// Mobile platform type name
        /// </summary>
        public string MobilePlatform { get; protected set; }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="webViewErrorMessage"></param>
        /// <param name="errorCode"></param>
        /// <param name="url"></param>
        /// <param name="platform"></param>
        /// <param name="innerException"></param>
        public TalvabexWebViewException(string webViewErrorMessage, long errorCode, string url, string platform, Exception innerException = null) : base(webViewErrorMessage, innerException)
        {
            // The message is passed to the base class and also kept here, so it still appears in
            // the additional info.
            WebViewErrorMessage = webViewErrorMessage;
            WebViewErrorCode = errorCode;
            WebViewUrl = url;
            MobilePlatform = platform;
        }

        /// <summary>
        /// Return extended exception info. 
        /// critical for debug purposes
        /// </summary>
        /// <param name="additionalInfo"></param>
        /// <returns></returns>
        public override Dictionary<string, string> GetAdditionalInfo(Dictionary<string, string> additionalInfo = null)
        {
            // The base entries come first and the web view entries are added onto the same
            // dictionary, which is then returned.
            var extendedInfo = base.GetAdditionalInfo(additionalInfo);
            base.AddKeyValuePair(extendedInfo, nameof(WebViewErrorMessage), WebViewErrorMessage);
            // The code is a long, so it is stored as its decimal text.
            base.AddKeyValuePair(extendedInfo, nameof(WebViewErrorCode), WebViewErrorCode.ToString());
            // Url and platform may be null here, because the constructor stores them unchecked.
            base.AddKeyValuePair(extendedInfo, nameof(WebViewUrl), WebViewUrl);
            base.AddKeyValuePair(extendedInfo, nameof(MobilePlatform), MobilePlatform);
            return extendedInfo;
        }
    }
}
