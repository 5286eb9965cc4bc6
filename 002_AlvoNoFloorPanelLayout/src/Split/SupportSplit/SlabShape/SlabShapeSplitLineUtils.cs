/*
 * Declares a public class whose only member is a parameterless constructor with an empty body.
 */
using Autodesk.Revit.DB;
using AlvoNo.ElementUtils;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;
using AlvoNo.Geometry;
using AlvoNo.Utilities;
using AlvoNo.Utilities.Extensions;
using Mui = Ac.Mui.Localization;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.SlabShape
{
    public class SlabShapeSplitLineUtils
    {
        public SlabShapeSplitLineUtils()
        {
        }
    }
}
