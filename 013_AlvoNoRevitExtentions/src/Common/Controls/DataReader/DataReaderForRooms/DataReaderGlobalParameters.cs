namespace AlvoNo.Revit.Extentions.Common.Controls.DataReader.DataReaderForRooms;

/// <summary>
/// Names of the type tables' special columns.
/// </summary>
public static class DataReaderGlobalParameters
{
    /// <summary>
    /// The column holding each row's unique id; it is never written to an element.
    /// </summary>
    public static string columnName_Guid = "Guid";

    /// <summary>
    /// Text that marks id columns, which are read-only in the grid.
    /// </summary>
    public static string header_ID = "ID";
}
