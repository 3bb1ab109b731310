/*
 * Reports whether any string in the list begins with the given prefix, using the culture-sensitive
 * StartsWith; an empty list gives false.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class ListExtensions
    {
        public static bool AnyStartsWith(this IList<string> list, string startsWith)
        {
            return list.Any(listItem => listItem.StartsWith(startsWith));
        }
    }
}
