using System.Collections;

namespace AlvoNo.Utilities;

/// <summary>
/// Checks on collections.
/// </summary>
public static class CollectionUtils
{
    public static bool IsNullOrEmptyIList(IList list)
    {
        return list == null || list.Count == 0;
    }
}
