/*
 * Wraps a REST service failure and carries an extra dictionary of details, which GetAdditionalInfo
 * merges into the base exception's detail dictionary when asked for it.
 */
using System;
using System.Collections.Generic;
using Lanrovo.Mobile.Common;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;

namespace Lanrovo.Mobile.Forms.Services
{
  public class TalvabexThirdPartyServiceResponseException : RestServiceResponseException
  {
    private Dictionary<string, string> _additionalInfo;

    public TalvabexThirdPartyServiceResponseException(string requestServer, string requestUrl, string requestMethod, string statusCode, string message, Exception innerException,
      Dictionary<string, string> additionalInfo)
      : base(requestServer, requestUrl, requestMethod, statusCode, message, innerException)
    {
      _additionalInfo = additionalInfo;
    }

    /// <summary>
    /// Builds on the base result, swapping in an empty dictionary when that is null, then adds each
    /// stored pair through AddKeyValuePair.
    /// </summary>
    public override Dictionary<string, string> GetAdditionalInfo(Dictionary<string, string> additionalInfo = null)
    {
      var newAdditionalInfo = base.GetAdditionalInfo(additionalInfo);
      if (newAdditionalInfo == null)
      {
        newAdditionalInfo = new Dictionary<string, string>();
      }

      // Enumerating needs the constructor's additionalInfo argument to have been non-null, or this
      // loop throws.
      foreach (var pair in _additionalInfo)
      {
        AddKeyValuePair(newAdditionalInfo, pair.Key, pair.Value);
      }
      return newAdditionalInfo;
    }
  }
}
