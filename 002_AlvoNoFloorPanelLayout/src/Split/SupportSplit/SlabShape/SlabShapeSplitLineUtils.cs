using Autodesk.Revit.DB;
using AlvoNo.ElementUtils;
using AlvoNo.FloorPanelLayout.F18ModelGenerator;
using AlvoNo.FloorPanelLayout.F18ModelGenerator.Geometry;
using AlvoNo.FloorPanelLayout.SaveKrokFile.Geometry.Enums;
using AlvoNo.FloorPanelLayout.SaveKrokFile.Geometry.Units;
using AlvoNo.FloorPanelLayout.Split.SlabShape;
using AlvoNo.FloorPanelLayout.Split.SlabShape.Calculation;
using AlvoNo.FloorPanelLayout.Split.SlabShape.Calculation.Conditions.SplitVerticalLines;
using AlvoNo.FloorPanelLayout.Split.SlabShape.Calculation.Conditions.SupportRules;
using AlvoNo.FloorPanelLayout.Split.SlabShape.CommandHandling.Utilities;
using AlvoNo.FloorPanelLayout.Split.SlabShape.CreatedCurveForMoveData;
using AlvoNo.FloorPanelLayout.Split.SlabShape.Exception;
using AlvoNo.FloorPanelLayout.Split.SlabShape.Intersection;
using AlvoNo.FloorPanelLayout.Split.SlabShape.Intersection.DailySplitedLines;
using AlvoNo.FloorPanelLayout.Split.SlabShape.Intersection.SplitLinesConditions;
using AlvoNo.FloorPanelLayout.Split.SlabShape.Modify.Conditions;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;
using AlvoNo.Geometry;
using AlvoNo.Geometry.Enums;
using AlvoNo.Geometry.Units;
using AlvoNo.Utilities;
using AlvoNo.Utilities.Extensions;
using AlvoNo.Utilities.Planar2dLining;
using Mui = Ac.Mui.Localization;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.SlabShape
{
    /// <summary>
    /// Has no members apart from an empty constructor.
    /// </summary>
    public class SlabShapeSplitLineUtils
    {
        public SlabShapeSplitLineUtils()
        {
        }
    }
}
