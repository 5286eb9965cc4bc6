/*
 * Declares an empty SelectionFilters class with no members.
 */
namespace AlvoNo.Revit.RAS.GlobalParameters
{
    public class SelectionFilters
    {
    }
}
