/*
 * Defines the exceptions the REST clients raise. The base type records the request's server, URL
 * and method. Its GetAdditionalInfo first calls MobileException's version and then adds those
 * three values, and each override adds its own keys after its base's. Response exceptions also
 * carry the status code as a string. Their subclasses add nothing but their type, so callers can
 * catch a specific outcome. RestResourceConflict also keeps the service's BaseResponse so it can
 * report the friendly message.
 */
using System;
using Lanrovo.Framework.Enums;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiClients
{
    public class RestServiceException : MobileException
    {
        /// <summary>
        /// Setters are protected, so only this type and its subclasses can assign these values
        /// after construction.
        /// </summary>
        public string RequestServer { get; protected set; }
        public string RequestUrl { get; protected set; }
        public string RequestMethod { get; protected set; }

        /// <summary>
        /// This overload uses a fixed generic message; the one below accepts a caller-supplied
        /// message.
        /// </summary>
        public RestServiceException(string requestServer, string requestUrl, string requestMethod, Exception innerException = null)
 : base("Exception occurred while invoking RESTful web service.", innerException)
        {
            RequestServer = requestServer;
            RequestUrl = requestUrl;
            RequestMethod = requestMethod;
        }


        public RestServiceException(string requestServer, string requestUrl, string requestMethod, string message, Exception innerException = null)
 : base(message, innerException)
        {
            RequestServer = requestServer;
            RequestUrl = requestUrl;
            RequestMethod = requestMethod;
        }

        /// <summary>
        /// The base entries are gathered first, then the three request values are added through
        /// AddKeyValuePair.
        /// </summary>
        public override Dictionary<string, string> GetAdditionalInfo(Dictionary<string, string> additionalInfo = null)
        {
            Dictionary<string, string> dict = base.GetAdditionalInfo(additionalInfo);
            AddKeyValuePair(dict, "RequestServer", RequestServer);
            AddKeyValuePair(dict, "RequestUrl", RequestUrl);
            AddKeyValuePair(dict, "RequestMethod", RequestMethod);

            return dict;
        }
    }

    /*------------------------------*/

    public class RestServiceInvocationException : RestServiceException
    {
        /// <summary>
        /// Wraps a failure raised while invoking the service; unlike the base constructor, the
        /// inner exception must be supplied.
        /// </summary>
        public RestServiceInvocationException(string requestServer, string requestUrl, string requestMethod, Exception innerException)
 : base(requestServer, requestUrl, requestMethod, innerException)
        {
        }
    }

    public class RestServiceResponseException : RestServiceException
    {
        /// <summary>
        /// The status code is held as a string, not a numeric code.
        /// </summary>
        public string StatusCode { get; protected set; }

        /// <summary>
        /// Uses the base's generic message with no inner exception.
        /// </summary>
        public RestServiceResponseException(string requestServer, string requestUrl, string requestMethod, string statusCode)
 : base(requestServer, requestUrl, requestMethod)
        {
            StatusCode = statusCode;
        }

        public RestServiceResponseException(string requestServer, string requestUrl, string requestMethod, string statusCode, string message, Exception innerException)
 : base(requestServer, requestUrl, requestMethod, message, innerException)
        {
            StatusCode = statusCode;
        }

        /// <summary>
        /// Adds StatusCode after the three request keys, so every subclass's dictionary holds all
        /// four, plus whatever the base chain supplies.
        /// </summary>
        public override Dictionary<string, string> GetAdditionalInfo(Dictionary<string, string> additionalInfo = null)
        {
            Dictionary<string, string> dict = base.GetAdditionalInfo(additionalInfo);
            AddKeyValuePair(dict, "StatusCode", StatusCode);

            return dict;
        }
    }

    /// <summary>
    /// This and the sibling response types below add no members; only the type tells the outcomes
    /// apart.
    /// </summary>
    public class RestUnknownServiceException : RestServiceResponseException
    {
        public RestUnknownServiceException(string requestServer, string requestUrl, string requestMethod, string statusCode)
 : base(requestServer, requestUrl, requestMethod, statusCode)
        {
        }
    }

    public class RestAuthException : RestServiceResponseException
    {
        public RestAuthException(string requestServer, string requestUrl, string requestMethod, string statusCode)
 : base(requestServer, requestUrl, requestMethod, statusCode)
        {
        }
    }

    public class RestUnauthorizedDeviceException : RestServiceResponseException
    {
        public RestUnauthorizedDeviceException(string requestServer, string requestUrl, string requestMethod, string statusCode)
 : base(requestServer, requestUrl, requestMethod, statusCode)
        {
        }
    }

    public class AccountLockedOutException : RestServiceResponseException
    {
        /// <summary>
        /// ErrorMessage is kept apart from Exception.Message, which stays the generic text, and it
        /// is not added by GetAdditionalInfo.
        /// </summary>
        public string ErrorMessage { get; private set; }

        public AccountLockedOutException(string errorMessage, string requestServer, string requestUrl, string requestMethod, string statusCode)
 : base(requestServer, requestUrl, requestMethod, statusCode)
        {
            ErrorMessage = errorMessage;
        }
    }

    public class RestResourceNotFound : RestServiceResponseException
    {
        public RestResourceNotFound(string requestServer, string requestUrl, string requestMethod, string statusCode)
 : base(requestServer, requestUrl, requestMethod, statusCode)
        {
        }
    }

    public class RestBadRequest : RestServiceResponseException
    {
        public RestBadRequest(string requestServer, string requestUrl, string requestMethod, string statusCode)
 : base(requestServer, requestUrl, requestMethod, statusCode)
        {
        }
    }

    public class RestResourceConflict : RestServiceResponseException
    {
        /// <summary>
        /// Keeps the whole response body so callers can read more than the status code.
        /// </summary>
        public Lanrovo.Web.Umbraco.Mobile.ApiModels.BaseResponse Response { get; protected set; }
        /// <summary>
        /// This property reads Response on each access, so a null Response throws here and in
        /// GetAdditionalInfo.
        /// </summary>
        public string FriendlyMessage => Response.FriendlyStatusMessages;

        public RestResourceConflict(string requestServer, string requestUrl, string requestMethod, string statusCode, Lanrovo.Web.Umbraco.Mobile.ApiModels.BaseResponse response)
 : base(requestServer, requestUrl, requestMethod, statusCode)
        {
            Response = response;
        }

        public override Dictionary<string, string> GetAdditionalInfo(Dictionary<string, string> additionalInfo = null)
        {
            Dictionary<string, string> dict = base.GetAdditionalInfo(additionalInfo);
            AddKeyValuePair(dict, "FriendlyMessage", FriendlyMessage);

            return dict;
        }
    }

    public class RestInternalServerError : RestServiceResponseException
    {
        public RestInternalServerError(string requestServer, string requestUrl, string requestMethod, string statusCode)
 : base(requestServer, requestUrl, requestMethod, statusCode)
        {
        }
    }

    public class AppVersionNotSupportedException : RestServiceException
    {
        /// <summary>
        /// The empty-string initial values are replaced by the constructor's arguments, which may
        /// be null.
        /// </summary>
        public string MinimumSupportedVersion { get; private set; } = "";
        public string CurrentVersion { get; private set; } = "";

        /// <summary>
        /// Derives straight from RestServiceException, so it has no status code, and the two
        /// version values are not added by GetAdditionalInfo.
        /// </summary>
        public AppVersionNotSupportedException(string requestServer, string requestUrl, string requestMethod, string minimumSupportedVersion, string currentVersion)
        : base(requestServer, requestUrl, requestMethod)
        {
            MinimumSupportedVersion = minimumSupportedVersion;
            CurrentVersion = currentVersion;
        }
    }
}
