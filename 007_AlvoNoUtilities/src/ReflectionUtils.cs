using System.Linq;

namespace AlvoNo.Utilities;

public static class ReflectionUtils
{
    /// <summary>
    /// Copies the value of every public readable and writable property declared on TBase (or its
    /// bases) from source to target.
    /// </summary>
    public static void CopyBaseClassValuesToDerivedClass<TBase, TDerived>(TBase source, TDerived target)
        where TDerived : TBase
    {
        foreach (var property in typeof(TBase).GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
        {
            property.SetValue(target, property.GetValue(source));
        }
    }
}
