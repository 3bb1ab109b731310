using Lanrovo.Mobile.Forms.Utilities;
using System;
using System.Collections.Generic;

namespace Lanrovo.Mobile.Forms
{
  public static class UrlHelper
  {
        /// <summary>
        /// get parameters from url.  stuff after ? separated by &amp; and =
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetParamsFromUrl(string url)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            try {
                // A '?' at index 0 or absent means no parameters; the check below also rejects 0.
                var paramStart = url.IndexOf("?");
                if (paramStart > 0 && paramStart < url.Length)
                {
                    var paramString = url.Substring(paramStart + 1).Split('&');
                    foreach (var s in paramString)
                    {
                        // Only the text between the first and second '=' is kept as the value, so
                        // "a=b=c" yields "b".
                        var vals = s.Split('=');
                        if (vals.Length > 1)
                        {
                            string paramName = vals[0];
                            string paramValue = vals[1];
                            if (paramName != null && paramValue != null)
                            {
                                // Leading '?' and spaces are stripped from names so "??id" and "
                                // id" both map to "id".
                                paramName = paramName.Trim(new Char[] { '?', ' ' });
                                paramValue = paramValue.Trim();

                                // On duplicate names the first occurrence wins.
                                if (!dict.ContainsKey(paramName))
                                {
                                    dict.Add(paramName, paramValue);
                                }
                            }
                        }
                    }
                }
                return dict;
            } catch (Exception ex)
            {
                // A null url throws here and is logged, returning an empty dictionary.
                MobileApp.Instance.LogException(ex);
                return dict;
            }
        }
        /// <summary>
        /// get UTM tags out of a url.  set in notification
        /// </summary>
        /// <param name="notification"></param>
        public static void GetUTMFromNagigationUrl(string url, LanrovoRemoteNotification notification)
        {
            var dict = GetParamsFromUrl(url);
            
            // With no parameters the notification's UTM fields are left untouched; otherwise any
            // missing tag is set to null.
            if (dict.Count > 0)//if there are any params shove them in the notification
            {
                string val;
                dict.TryGetValue("utm_source", out val);
                notification.UTM_Source = val;
                dict.TryGetValue("utm_medium", out val);
                notification.UTM_Medium = val;
                dict.TryGetValue("utm_campaign", out val);
                notification.UTM_Campaign = val;
                dict.TryGetValue("utm_term", out val);
                notification.UTM_Term = val;
                dict.TryGetValue("utm_content", out val);
                notification.UTM_Content = val;
            }
        }

        /// <summary>
        /// replaces the hostname of url with a new hostName.
        /// </summary>
        /// <param name="originalUrl"></param>
        /// <param name="newHostName"></param>
        /// <returns></returns>
        public static string ReplaceHost(string originalUrl, string newHostName)
        {
            // UriBuilder throws on a malformed originalUrl or an invalid host name.
            UriBuilder newUrl = new UriBuilder(originalUrl) { Host = newHostName };
            return newUrl.Uri.ToString();
        }

        /// <summary>
        /// rebuilds a movie nav url with new parameters.  trailer or no trailer
        /// </summary>
        public static string BuildMovieNavUrl(LanrovoRemoteNotification notification, bool includeTrailer)
        {
            var dict = GetParamsFromUrl(notification.NavigationUrl);
            var u = new UriBuilder(new Uri(notification.NavigationUrl));

            string oldQueryString = u.Query;
            string querystring = string.Empty;

            // showdate is added only when absent, so it starts the new query string without a
            // leading '&'.
            if (!dict.ContainsKey("showdate")) 
            {
                querystring += "showdate=" + notification.ShowdateString;
            }

            if (includeTrailer && !dict.ContainsKey("trailer")) // add trailer parameter if not in url and one is expected
            {
                // If showdate already exists this string begins with '&', and the join below
                // produces "&&".
                querystring += string.Format("&{0}={1}", "trailer", notification.TrailerId);
            }
            else if (!includeTrailer && dict.ContainsKey("trailer")) // take out trailer parameter if we've disabled alert messages and it is in the url
            {

                // IndexOf matches the first "trailer" substring, which may sit inside another
                // parameter's name or value.
                var trailerIdStart = oldQueryString.IndexOf("trailer");
                var queryLength = u.Query.Length;

                if (trailerIdStart > 0 && ("trailer".Length + 2 + trailerIdStart) <= queryLength)// room for parameter, equal sign, and a value
                {
                    var trailerIdEnd = oldQueryString.IndexOf('&', trailerIdStart);
                    // Example: "?a=1&trailer=5&b=2" removes "trailer=5&", leaving "?a=1&b=2".
                    var paramToRemove = (trailerIdEnd < 0 ? oldQueryString.Length : trailerIdEnd + 1) - trailerIdStart; // parameter, its value and the '&' after it
                    u.Query = oldQueryString.Remove(trailerIdStart, paramToRemove);
                }

            }


            // Decided from the query before any trailer removal, so removing the only parameter
            // still takes this branch.
            if (oldQueryString != null && oldQueryString.Length > 1)
            {
                // Substring(1) drops the leading '?' that UriBuilder.Query returns before
                // appending.
                u.Query = u.Query.Substring(1) + "&" + querystring;
            }
            else
            {
                u.Query = "?" + querystring;
            }

            return u.Uri.ToString();
        }


    }
}
