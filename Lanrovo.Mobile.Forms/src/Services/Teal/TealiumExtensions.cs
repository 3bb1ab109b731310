/*
 * Extension methods that add analytics values to a string-keyed dictionary while dropping nulls,
 * blank strings and string lists left empty after filtering. SafeAdd chooses the filter by the
 * value's runtime type, and Add<T> chooses it by its type argument. For an existing key, both
 * SafeAdd overloads overwrite the value with no filtering.
 */
using System;
using System.Collections.Generic;

namespace Lanrovo.Mobile.Forms.Services.Teal;

/// <summary>
/// Extension method to add data to a dictionary. Insures the add doesn't blow up.
/// </summary>
public static class TealiumExtensions
{
    /// <summary>
    /// Filters by T, not by the value's runtime type, and stores DateTime values as their default
    /// ToString text. Dictionary.Add throws on a duplicate key, so SafeAdd checks the key first.
    /// </summary>
    public static void Add<T>(this Dictionary<string, object> data, string key, object value)
    {
        if (data == null || value == null)
        {
            return;
        }

        Type type = typeof(T);

        if (type == typeof(string))
        {
            if (!string.IsNullOrWhiteSpace(value.ToString()!))
            {
                data.Add(key, value);
            }
        }
        else if (type == typeof(DateTime))
        {
            data.Add(key, value.ToString()!);
        }
        else if (type == typeof(List<string>))
        {
            // Both names refer to the caller's list, so blank entries are removed from it in place
            // before the count is checked.
            List<string> newList = (value as List<string>)!;
            (value as List<string>)!.RemoveAll(x => string.IsNullOrWhiteSpace(x));

            if (newList.Count > 0)
            {
                data.Add(key, value);
            }
        }
        else
        {
            data.Add(key, value);
        }
    }

    public static void SafeAdd(this Dictionary<string, object> data, string key, object value)
    {
        if (data == null || value == null)
        {
            return;
        }

        if (!data.ContainsKey(key))
        {
            // Only exact type matches select a filter; any other value goes straight to
            // Dictionary.Add unfiltered.
            Type type = value.GetType();

            if (type == typeof(string))
            {
                data.Add<string>(key, value);
            }
            else if (type == typeof(List<string>))
            {
                data.Add<List<string>>(key, value);
            }
            else if (type == typeof(DateTime))
            {
                data.Add<DateTime>(key, value);
            }
            else
            {
                data.Add(key, value);
            }
        }
        else
        {
            // The raw value replaces the existing entry, so a blank string or an empty list can
            // overwrite it.
            data[key] = value;
        }
    }

    public static void SafeAdd<T>(this Dictionary<string, object> data, string key, object value)
    {
        if (data == null || value == null)
        {
            return;
        }

        if (!data.ContainsKey(key))
        {
            data.Add<T>(key, value);
        }
        else
        {
            data[key] = value;
        }
    }
}
