/*
 * Adds items one at a time through Add, so the collection's own rules on duplicates apply.
 */
using System.Collections.Generic;

namespace Phoenix.Common.Extensions;

public static class CollectionExt
{
    public static void AddRange<T>(this ICollection<T> self, IEnumerable<T> items)
    {
        foreach (var item in items)
            self.Add(item);
    }
}
