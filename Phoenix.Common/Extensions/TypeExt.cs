/*
 * Builds readable type names by cutting the reflection name at its backtick arity suffix. For
 * generic types it appends the argument names in angle brackets, recursing into each argument. For
 * example, Dictionary<string, List<int>> gives "Dictionary<String, List<Int32>>".
 */
using System;
using System.Linq;

namespace Phoenix.Common.Extensions;

public static class TypeExt
{
    public static string GetFriendlyName(this Type self)
    {
        string friendlyName = self.Name;
        int iBacktick = friendlyName.IndexOf('`');

        if (iBacktick != -1)
        {
            friendlyName = friendlyName.Substring(0, iBacktick);
        }

        if (self.IsGenericType)
        {
            friendlyName += $"<{string.Join(", ", self.GetGenericArguments().Select(t => t.GetFriendlyName()))}>";
        }

        return friendlyName;
    }

    public static string GetFriendlyFullName(this Type self)
    {
        // A constructed generic's FullName carries its assembly-qualified arguments after the
        // backtick, so the cut removes them too before the argument list is rebuilt.
        string friendlyFullName = self.FullName;
        int iBacktick = friendlyFullName.IndexOf('`');

        if (iBacktick != -1)
        {
            friendlyFullName = friendlyFullName.Substring(0, iBacktick);
        }

        if (self.IsGenericType)
        {
            friendlyFullName += $"<{string.Join(", ", self.GetGenericArguments().Select(t => t.GetFriendlyFullName()))}>";
        }

        return friendlyFullName;
    }
}
