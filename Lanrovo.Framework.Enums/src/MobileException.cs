/*
 * Defines an exception whose extra string details gather into one shared dictionary passed down
 * the chain of MobileException inner exceptions.
 */
using System;
using System.Collections.Generic;

namespace Lanrovo.Framework.Enums
{
    public class MobileException : Exception
    {
        public MobileException(string message, Exception innerException = null) : base(message, innerException) { }

        /// <summary>
        /// Creates the dictionary when none is given; the walk stops at an inner exception that is
        /// not a MobileException.
        /// </summary>
        public virtual Dictionary<string, string> GetAdditionalInfo(Dictionary<string, string> additionalInfo = null)
        {
            var dictionary = additionalInfo ?? new Dictionary<string, string>();

            if (InnerException != null)
            {
                var mobileException = InnerException as MobileException;
                mobileException?.GetAdditionalInfo(dictionary);
            }

            return dictionary;
        }

        /// <summary>
        /// First value wins: a key already present is left unchanged rather than throwing.
        /// </summary>
        public void AddKeyValuePair(Dictionary<string, string> dict, string key, string value)
        {
            if (!dict.ContainsKey(key))
            {
                dict.Add(key, value);
            }
        }
    }
}
