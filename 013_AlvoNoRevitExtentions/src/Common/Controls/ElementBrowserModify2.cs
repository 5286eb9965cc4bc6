using System.Data;
using System.Linq;
using AlvoNo.ElementExtentions;

namespace AlvoNo.Revit.Extentions.Common.Controls;

/// <summary>
/// The element browser of the modeless browser window: the element browser whose rows the
/// window's own controls act on.
/// </summary>
public class ElementBrowserModify2 : ElementBrowser
{
    /// <summary>
    /// Whether model changes refresh the rows; switched off while a command changes the model.
    /// </summary>
    public bool ExecuteUpdater = true;

    /// <summary>
    /// Which elements the rows show (all when unset).
    /// </summary>
    public System.Func<Autodesk.Revit.DB.Element, bool> FilterElementFunction;

    /// <summary>
    /// Called for each row's element while the rows are read (the add-in attaches its own data).
    /// </summary>
    public System.Action<ElementInfoCS> CollectAdditionalInfoForElement;

    /// <summary>
    /// Reads every row again from the model (the heavy refresh); the second flag keeps the
    /// current sorting, which the plain refresh always does.
    /// </summary>
    public void RefreshDataHEAVY(bool keepSelection, bool keepSorting = true)
    {
        RefreshAllData(keepSelection);
        if (FilterElementFunction != null && bidBrowser.DataTable != null && bidBrowser.DataTable.Columns.Contains("AGAElementHid"))
        {
            foreach (DataRow row in bidBrowser.DataTable.Rows.Cast<DataRow>().ToList())
            {
                if (!(row["AGAElementHid"] is ElementInfoCS info) || !FilterElementFunction(info.Element))
                {
                    bidBrowser.DataTable.Rows.Remove(row);
                }
            }
            bidBrowser.SetUiData();
        }
        if (CollectAdditionalInfoForElement != null && bidBrowser.DataTable != null && bidBrowser.DataTable.Columns.Contains("AGAElementHid"))
        {
            foreach (DataRow row in bidBrowser.DataTable.Rows)
            {
                if (row["AGAElementHid"] is ElementInfoCS info)
                {
                    CollectAdditionalInfoForElement(info);
                }
            }
        }
    }
}
