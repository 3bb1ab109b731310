/*
 * Exception for a header whose name or value is null, reporting either field as the text "null"
 * both in the additional-info dictionary and in ToString.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Lanrovo.Framework.Enums;

namespace Lanrovo.Mobile.Forms;

/// <summary>
/// Used in the TalvabexHttpClient when processing the request.
/// </summary>
public class TalvabexHeaderNullException : MobileException
{
    public string HeaderName { get; protected set; }

    public string HeaderValue { get; protected set; }

    public TalvabexHeaderNullException(string message, string headerName, string headerValue, Exception innerException = null) : base(message, innerException)
    {
        HeaderName = headerName;
        HeaderValue = headerValue;
    }

    /// <summary>
    /// Gets the key-value pair collection of additional information about the exception context.
    /// </summary>
    /// <returns>Key-value pair collection.</returns>
    public override Dictionary<string, string> GetAdditionalInfo(Dictionary<string, string> additionalInfo = null)
    {
        // The base class fills the dictionary first, and the two header entries are then added to
        // that same dictionary, which is returned.
        var baseException = base.GetAdditionalInfo(additionalInfo);
        AddKeyValuePair(baseException, "HeaderName", HeaderName ?? "null");
        AddKeyValuePair(baseException, "HeaderValue", HeaderValue ?? "null");
        return baseException;
    }

    /// <summary>
    /// ToString does not call the base implementation, so its text holds only the header details,
    /// without message, stack trace or inner exception.
    /// </summary>
    public override string ToString()
    {
        StringBuilder exception = new StringBuilder();
        exception.Append("Header name or value is null. ");
        exception.Append("Header name is " + (HeaderName ?? "null") + ". ");
        exception.Append("Header value is " + (HeaderValue ?? "null") + ". ");
        return exception.ToString();
    }
}
