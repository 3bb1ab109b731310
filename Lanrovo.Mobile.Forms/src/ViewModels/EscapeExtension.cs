/*
 * Adds a string extension that percent-escapes text through Uri.EscapeDataString.
 */
using System;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public static class EscapeExtension
    {
        public static string EscapeData(this string data)
        {
            return Uri.EscapeDataString(data);
        }
    }
}
