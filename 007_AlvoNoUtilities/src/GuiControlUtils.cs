using System.Windows.Forms;

namespace AlvoNo.Utilities;

/// <summary>
/// Helpers for Windows Forms controls.
/// </summary>
public static class GuiControlUtils
{
    /// <summary>
    /// The index of the first separator among the menu items, or the item count when there is none.
    /// </summary>
    public static int GetFirstMenuSeparatorIndex(ToolStripItemCollection items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] is ToolStripSeparator)
            {
                return i;
            }
        }
        return items.Count;
    }
}
