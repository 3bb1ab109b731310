// Part of the backend stand-in: the session tokens it issues at sign-in and checks on each
// customer request. A token names the customer and its expiry and is signed with the server's
// key, so it stays good across restarts of the stand-in until it expires.
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Lanrovo.MobileApiServer
{
    internal static class Tokens
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("lanrovo-backend-stand-in");

        public static string Issue(int customerId, DateTime expiresUtc)
        {
            var body = $"{customerId}.{expiresUtc.Ticks}";
            return body + "." + Sign(body);
        }

        /// <summary>
        /// The customer a token was issued to, or null when it is forged, malformed or expired.
        /// </summary>
        public static SeedCustomer Customer(Seed data, string token)
        {
            var parts = (token ?? "").Split('.');
            if (parts.Length != 3 || Sign(parts[0] + "." + parts[1]) != parts[2]
                || !long.TryParse(parts[1], out var ticks) || new DateTime(ticks, DateTimeKind.Utc) < DateTime.UtcNow)
                return null;
            return data.Customers.FirstOrDefault(c => c.Customer.Id.ToString(CultureInfo.InvariantCulture) == parts[0]);
        }

        private static string Sign(string body)
        {
            using var hmac = new HMACSHA256(Key);
            return Convert.ToHexString(hmac.ComputeHash(Encoding.ASCII.GetBytes(body)));
        }
    }
}
