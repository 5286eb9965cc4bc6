using System;
using System.Collections.Generic;
using System.Globalization;

namespace AlvoNo.Utilities.Comparers;

/// <summary>
/// Compares texts so that runs of digits compare by value ("A2" before "A10"), ignoring culture.
/// </summary>
public class AlphanumComparatorIvariantCultureInfo<T> : IComparer<T>
{
    public int Compare(T x, T y)
    {
        string a = Convert.ToString(x, CultureInfo.InvariantCulture) ?? "";
        string b = Convert.ToString(y, CultureInfo.InvariantCulture) ?? "";
        int i = 0, j = 0;
        while (i < a.Length && j < b.Length)
        {
            if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
            {
                int si = i, sj = j;
                while (i < a.Length && char.IsDigit(a[i])) i++;
                while (j < b.Length && char.IsDigit(b[j])) j++;
                string na = a.Substring(si, i - si).TrimStart('0'), nb = b.Substring(sj, j - sj).TrimStart('0');
                int c = na.Length != nb.Length ? na.Length.CompareTo(nb.Length) : string.CompareOrdinal(na, nb);
                if (c != 0) return c;
            }
            else
            {
                int c = string.Compare(a[i].ToString(), b[j].ToString(), StringComparison.InvariantCulture);
                if (c != 0) return c;
                i++;
                j++;
            }
        }
        return (a.Length - i).CompareTo(b.Length - j);
    }
}
