/*
 * Declares an internal class with no members in this namespace.
 */
namespace AlvoNo.Revit.RAS.Classes
{
    internal class AssemblyUtils
    {
    }
}
