using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// View settings the add-ins change.
    /// </summary>
    public static class ViewUtils
    {
        /// <summary>
        /// Shows rooms and spaces in the active view, so placed ones can be seen and picked.
        /// </summary>
        public static void SetFullVisibilityForRoomsAndSpacesCategory(UIApplication uiApp)
        {
            View view = uiApp.ActiveUIDocument?.ActiveView;
            if (view == null)
            {
                return;
            }
            view.SetCategoryHidden(new ElementId(BuiltInCategory.OST_Rooms), false);
            view.SetCategoryHidden(new ElementId(BuiltInCategory.OST_MEPSpaces), false);
        }
    }
}
