/*
 * Static helpers that read sizes from Revit elements and measure a floor's width between two
 * lines. Wall thickness comes from either the type's built-in width parameter or the sum of its
 * compound-structure layers. Beam width comes from a type parameter named by
 * GlobalParameters.b_ParameterName. GetFloorWidth intersects constructed unbound lines. Each
 * method falls back to 0 when the type, parameter or intersection it looks for is missing, so a
 * caller cannot tell a missing value from a real zero. Results are in Revit internal length units.
 */
using Autodesk.Revit.UI;
using AlvoNo.Geometry;
using AlvoNo.Revit.UnitUtilities;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using static Autodesk.Revit.DB.SpecTypeId;

namespace AlvoNo.Revit.SmartFloors.Common
{
    /// <summary>
    /// Hold parameters needed for calculating floor dimentions  
    /// </summary>
    public class Parameters
    {
        /// <summary>
        /// Get wall width through the built in parameter on the TypeId of the wall
        /// </summary>
        /// <param name="wall">
        /// The wall in question
        /// </param>
        /// <returns>
        /// Wall width
        /// </returns>
        public static double GetWallWidthByParam(Element wall)
        {
            // With no type element the method returns 0 without checking anything else.
            Element wallType = ElementUtils.ElementInfoUtils.GetObjectTypeAsElement(wall, null);
            double widthParam = 0;
            if (wallType != null)
            {
                Wall wall1 = (wall as Wall);
                if ((wall1 != null) && (wall1.WallType != null))
                {
                    var kind = wall1.WallType.Kind;
                    // Curtain walls are skipped and give 0 even if their type carries a width
                    // parameter.
                    if (wall1.WallType.Kind != WallKind.Curtain)
                    {
                        var widthtypeparam = ElementUtils.ParameterUtilsAc.GetParameter(wallType, BuiltInParameter.WALL_ATTR_WIDTH_PARAM);
                        // The value is read only when stored as a double; AsDouble returns Revit
                        // internal units, which for length are feet.
                        if ((widthtypeparam != null) && (widthtypeparam.StorageType == StorageType.Double))
                        {
                            widthParam = widthtypeparam.AsDouble();
                        }
                    }
                }
            }
            return widthParam;
        }
        /// <summary>
        /// Alternative method of getting the width of a wall - get it through its layers
        /// </summary>
        /// <param name="wall">
        /// The wall in question
        /// </param>
        /// <returns>
        /// Return the wall width
        /// </returns>
        public static double GetWallWidthByLayers(Element wall)
        {
            double width = 0;
            Wall wall1 = (wall as Wall);
            if ((wall1 != null) && (wall1.WallType != null) && (wall1.WallType.GetCompoundStructure() != null) 
                && (wall1.WallType.GetCompoundStructure().GetLayers().Count > 0))
            {
                // Adds every layer width. For example, layers of 0.05, 0.6 and 0.05 give 0.7. A
                // wall type with no compound structure or no layers gives 0.
                foreach (CompoundStructureLayer compoundStructureLayer in wall1.WallType.GetCompoundStructure().GetLayers())
                {
                    width = width + compoundStructureLayer.Width;
                }
            }
            return width;
        }
        /// <summary>
        /// Get distance on an imported floor 
        /// </summary>
        /// <param name="beam">
        /// Beam containing the distance parameter
        /// </param>
        /// <returns>
        /// The distance
        /// </returns>
        public static double GetWidthParamForBeam(Element beam)
        {
            Element beamType = ElementUtils.ElementInfoUtils.GetObjectTypeAsElement(beam, null);
            double widthParam = 0;
            if (beamType != null)
            {
                // The parameter is looked up by name on the type, not the instance; if it is
                // absent or not a double the result stays 0.
                var widthtypeparam = ElementUtils.ParameterUtilsAc.GetParameter(beamType, GlobalParameters.b_ParameterName);
                if ((widthtypeparam != null) && (widthtypeparam.StorageType == StorageType.Double))
                {
                    widthParam = widthtypeparam.AsDouble();
                }
            }
            return widthParam;
        }
        /// <summary>
        /// Calculate floor width 
        /// </summary>
        public static double GetFloorWidth(XYZ bottomPoint, XYZ topPoint, XYZ bottomPoint1,
             XYZ layoutDirection, UIApplication uiApp)
        {
            double width = 0;
            Document doc = uiApp.ActiveUIDocument.Document;
            UIDocument uiDoc = new UIDocument(doc);

            Autodesk.Revit.Creation.Application createApp = doc.Application.Create;
            Autodesk.Revit.ApplicationServices.Application application = uiDoc.Application.Application;
            // The bottom-to-top segment is built bounded only to take its midpoint, then made
            // unbound so intersections beyond the segment ends still count.
            Line cleanedLine = LineUtils.NewLineBound(bottomPoint, topPoint);
            XYZ edgePoint = LineUtils.GetLineMiddle(cleanedLine);
            XYZ mainLineDir = (bottomPoint - topPoint).Normalize();
            cleanedLine = LineUtils.MakeLineUnbound(cleanedLine);

            // A second unbound line runs through bottomPoint1 in the same direction as the main
            // line; the factor 2 only supplies a distinct second point.
            XYZ point10 = bottomPoint1 + mainLineDir * 2;
            Line curveSearchUnbound = LineUtils.NewLineBound(bottomPoint1, point10);
            curveSearchUnbound = LineUtils.MakeLineUnbound(curveSearchUnbound);

            // The search line starts at the main segment's midpoint and follows layoutDirection,
            // so the width is measured along the layout direction, not perpendicular to the two
            // lines.
            XYZ point11 = edgePoint + layoutDirection * 2;
            Line directionToFind = LineUtils.MakeLineUnbound(LineUtils.NewLineBound(edgePoint, point11));
            XYZ intersectionPoint = IntersectionUtils.GetLinesIntersectionPoint(directionToFind, cleanedLine);
            XYZ intersectionPoint1 = IntersectionUtils.GetLinesIntersectionPoint(directionToFind, curveSearchUnbound);

            // If either intersection comes back null the width stays 0. Example: bottom (0,0,0),
            // top (0,10,0), bottomPoint1 (3,0,0) and direction (1,0,0) give the midpoint (0,5,0)
            // and hits at (0,5,0) and (3,5,0), so the width is 3. With direction (1,1,0)
            // normalized, the second hit is (3,8,0) and the width is about 4.24.
            if (intersectionPoint != null && intersectionPoint1 != null)
            {
                width = intersectionPoint.DistanceTo(intersectionPoint1);
            }
            return width;
        }
    }
}
