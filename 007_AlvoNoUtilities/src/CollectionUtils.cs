using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace AlvoNo.Utilities;

/// <summary>
/// Checks on collections.
/// </summary>
public static class CollectionUtils
{
    public static bool IsNullOrEmptyIList(this IList list)
    {
        return list == null || list.Count == 0;
    }

    public static bool IsNullOrEmpty<T>(this IEnumerable<T> collection)
    {
        return collection == null || !collection.Any();
    }
}
