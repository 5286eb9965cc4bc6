/*
 * Holds one row of mark data as six settable string properties with no checks or defaults, and
 * renders all six as a single labelled line through ToString.
 */
namespace AlvoNo.Revit.Extentions.Common.Controls.SortMarkClasses.Controllers;

public class SortMarkViewItem
{
    /// <summary>
    /// A property that is null shows as empty text after its label, because string interpolation
    /// writes nothing for null.
    /// </summary>
    public override string ToString()
    {
        return
            $"CurrentMark : {CurrentMark}, New Mark : {NewMark}, Sort Mark Id : {SortMarkId}, Last Sort Mark Id : {LastSortMarkId}, Calculated Index : {CalculatedSortMarkId}, Last Calculated Index : {LastCalculatedSortMarkId}";
    }

    #region Properties

    public string CurrentMark
    {
        get;
        set;
    }

    public string NewMark
    {
        get;
        set;
    }

    public string SortMarkId
    {
        get;
        set;
    }

    public string LastSortMarkId
    {
        get;
        set;
    }

    public string CalculatedSortMarkId
    {
        get;
        set;
    }

    public string LastCalculatedSortMarkId
    {
        get;
        set;
    }

    #endregion
}
