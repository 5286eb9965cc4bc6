using System.Collections;

namespace AlvoNo.Utilities;

public static class CollectionUtils
{
    public static bool IsNullOrEmptyIList(this IList list)
    {
        return list == null || list.Count == 0;
    }
}
