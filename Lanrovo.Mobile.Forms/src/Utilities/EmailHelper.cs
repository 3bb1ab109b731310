/*
 * Turns an email into a lowercase hex SHA-256 digest, or an empty string when tracking is off or
 * the email is blank.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Lanrovo.Mobile.Forms.Utilities
{
    public static class EmailHelper
    {
        public static string GetHashedEmail(string email, bool isTrackingEnabled)
        {
            if (!isTrackingEnabled || string.IsNullOrWhiteSpace(email))
            {
                return string.Empty;
            }

            using SHA256 hash = SHA256.Create();
            // Trimming and lowercasing first make padded or differently cased copies of one
            // address hash alike.
            byte[] bytes = hash.ComputeHash(Encoding.UTF8.GetBytes(email.Trim().ToLower()));

            StringBuilder builder = new StringBuilder();
            foreach (byte t in bytes)
            {
                builder.Append(t.ToString("x2"));
            }

            return builder.ToString();
        }
    }
}
