using Lanrovo.Web.Umbraco.Mobile.ApiClients.Extensions;
using System;
using System.Linq.Expressions;
using System.Security.Cryptography;

namespace Lanrovo.Web.Umbraco.Mobile.ApiClients
{
    public class ServiceSecurity
    {
        /// <summary>
        /// encodes input data into hash, using hashing algorithm and key
        /// </summary>
        /// <param name="input">data to be encoded</param>
        /// <param name="key">
        /// key to be used with hashing algorithm, null is treated as an empty string
        /// </param>
        /// <returns>signed, hashed, string - to be used for http header</returns>
        public static string Encode(string input, string key)
        {
            key = key ?? string.Empty;

            var keyBytes = key.ToASCII();
            var inputBytes = input.ToASCII();

            byte[] hash;
            using (HMACSHA256 hmac = new HMACSHA256(keyBytes))
            {
                hash = hmac.ComputeHash(inputBytes);
            }

            return Convert.ToBase64String(hash);
        }
    }
}
