/*
 * Plain data holders and shared names used by the floor layout code. FloorInsertionInformation
 * bundles the lines, points and settings needed to place one floor. FloorInformation, FloorLines,
 * PointCollection and LayoutPoints carry geometry for placed floors, layout lines and panel
 * positions, and SettingsParameters carries widths, panel size and offset. GlobalParameters holds
 * family, parameter, file, schema, exit-code and position names. The classes hold no logic: fields
 * are public and constructors only copy their arguments, so callers read and write fields
 * directly.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlvoNo.Revit.UnitUtilities;
using static Autodesk.Revit.DB.SpecTypeId;
using System.Collections.Generic;
namespace AlvoNo.Revit.SmartFloors.Common
{
    // Class that store the information needed to insert a floor
    public class FloorInsertionInformation
    {
        /// <summary>
        /// Starts empty, but the constructor overwrites it with whatever value is passed, including
        /// null.
        /// </summary>
        public string castInPlacePosition = string.Empty;

        /// <summary>
        /// All arguments are positional and many share the type Line or XYZ, so swapping two of
        /// them still compiles. Keep the parameter order and the assignments below in step when
        /// adding or moving one.
        /// </summary>
        public FloorInsertionInformation(bool notParallel, bool topShorter, XYZ pointToProject, XYZ lastPoint,
            XYZ normalVector, Line unboundLineEnd1, Line unboundLineBase1, Line field, Line end, Line bas,
            Line direction, double levelElevation, double length, List<LayoutPoints> pointListOfPanels, XYZ startPoint,
            XYZ endPoint, XYZ layoutDirection, Autodesk.Revit.ApplicationServices.Application applicationServices, string contourType,
            Line baseSupportLine, Line endSupportLine, Line layoutBeginnigLine, Line layoutEndLine, string castInPlacePosition)
        {
            this.notParallel = notParallel;
            this.topShorter = topShorter;
            this.pointToProject = pointToProject;
            this.lastPoint = lastPoint;
            this.normalVector = normalVector;
            this.unboundLineEnd1 = unboundLineEnd1;
            this.unboundLineBase1 = unboundLineBase1;
            this.field = field;
            this.end = end;
            this.bas = bas;
            this.direction = direction;
            this.levelElevation = levelElevation;
            this.length = length;
            // The panel point list is stored under the name layoutPoints. Only the reference is
            // kept, so later changes the caller makes to that list show up here.
            this.layoutPoints = pointListOfPanels;
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            this.layoutDirection = layoutDirection;
            this.applicationServices = applicationServices;
            this.contourType = contourType;
            this.baseSupportLine = baseSupportLine;
            this.endSupportLine = endSupportLine;
            this.layoutBeginnigLine = layoutBeginnigLine;
            this.layoutEndLine = layoutEndLine;
            this.castInPlacePosition = castInPlacePosition;
        }
        public bool notParallel;
        public bool topShorter;
        public XYZ pointToProject;
        public XYZ lastPoint;
        public XYZ normalVector;
        public Line unboundLineEnd1;
        public Line unboundLineBase1;
        public Line field;
        public Line end;
        public Line bas;
        public Line direction;
        public double levelElevation;
        public double length;
        public List<LayoutPoints> layoutPoints;
        public XYZ startPoint;
        public XYZ endPoint;
        public XYZ layoutDirection;
        public Autodesk.Revit.ApplicationServices.Application applicationServices;
        public string contourType;
        public Line baseSupportLine;
        public Line endSupportLine;
        public Line layoutBeginnigLine;
        public Line layoutEndLine;
    }
    /// <summary>
    /// Stores information for floors already placed on the level
    /// </summary>
    public class FloorInformation
    {
        /// <summary>
        /// Leaves every field null or zero, for callers that fill the fields one at a time.
        /// </summary>
        public FloorInformation() { }
        public FloorInformation(Line field, Line end, Line bas,
            Line direction, double levelElevation, XYZ layoutDirection, double baseFieldAngle, double endFieldAngle)
        {
            this.field = field;
            this.end = end;
            this.bas = bas;
            this.direction = direction;
            this.levelElevation = levelElevation;
            this.layoutDirection = layoutDirection;
            this.baseFieldAngle = baseFieldAngle;
            this.endFieldAngle = endFieldAngle;
        }
        public Line field;
        public Line end;
        public Line bas;
        public Line direction;
        public double levelElevation;
        public XYZ layoutDirection;
        public double baseFieldAngle;
        public double endFieldAngle;
        /// <summary>
        /// XmlIgnore keeps this direction out of XML serialization, so an instance read back from
        /// XML has it null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public XYZ baseToSupportDir;
    }
    /// <summary>
    /// Stores lines placed on a layout in a floor region, add width of floor
    /// </summary>
    public class FloorLines
    {
        /// <summary>
        /// Leaves all lines and points null until assigned.
        /// </summary>
        public FloorLines() { }
        /// <summary>
        /// The five lines and five points are stored in the order given; nothing checks that the
        /// lines connect or that the points lie on them.
        /// </summary>
        public FloorLines(Line firstLine, Line secondLine, Line thirdLine, Line fourthLine, Line fifthLine,
         XYZ firstPoint, XYZ secondPoint, XYZ thirdPoint, XYZ fourthPoint, XYZ fifthPoint)
        {
            this.firstLine = firstLine;
            this.secondLine = secondLine;
            this.thirdLine = thirdLine;
            this.fourthLine = fourthLine;
            this.fifthLine = fifthLine;
            this.firstPoint = firstPoint;
            this.secondPoint = secondPoint;
            this.thirdPoint = thirdPoint;
            this.fourthPoint = fourthPoint;
            this.fifthPoint = fifthPoint;
        }
        public Line firstLine;
        public Line secondLine;
        public Line thirdLine;
        public Line fourthLine;
        public Line fifthLine;
        public XYZ firstPoint;
        public XYZ secondPoint;
        public XYZ thirdPoint;
        public XYZ fourthPoint;
        public XYZ fifthPoint;
    }
    /// <summary>
    /// Stores global variables used for parameters across smart floors functions
    /// </summary>
    public class GlobalParameters
    {
        /// <summary>
        /// These names are static but not const, so any code can reassign them at run time and
        /// every later reader sees the new value.
        /// </summary>
        public static string Name_M_Gravity_Center = "M_Gravity_Center";
        public static string Name_I_Gravity_Center = "I_Gravity_Center";
        public static string Name_I_FormulaCheck = "I_FormulaCheckFamily";
        public static string Name_M_FormulaCheck = "M_FormulaCheckFamily";
        public static string NameRegionLayoutLine = "Region Layout Line";
        public static string NamePanelLayoutLine = "Panel Layout Line";
        public static string NameFramingAxis = "Framing Axis";
        public static string b_ParameterName = "b";
        /// <summary>
        /// "Lenght", "Length" and "lengte" are three distinct strings; a lookup by one of them
        /// matches only a parameter with exactly that name.
        /// </summary>
        public static string Lenght_ParameterName = "Lenght";
        public static string Length_ParameterName = "Length";
        public static string lengte_ParameterName = "lengte";
        public static string SmartFloors_ParameterName = "SmartFloors";
        public static string SmartFloorsSharedParameterTXTDataFile = "SmartFloors.txt";
        public static string SmartFloorsFieldsGroupingFile = "_SmartFloorsFieldsGrouping.xml";
        public static string SmartFloorsDefaultValuesDataFile = "SmartFloorsInsertDefaultValues.xml";
        public static string DataLoadConfigurationFile = "SmartFloorsVoidSpacingDirectoryConfiguration.xml";
        public static string ParameterConfigurationFile = "ParametersConfiguration.xml";
        public static string SchemaGuid = "9275bab7-fa4c-40cb-a004-fb1230d47453";
        /// <summary>
        /// Unlike the static strings above, const values are copied into every assembly that uses
        /// them at build time, so changing one needs those assemblies rebuilt.
        /// </summary>
        public const string SchemaName = "SmartFoorsSchema";
        public const string SchemaField = "SmartFloorInformation";
        // exit codes
        public const string ExitCode_BaseSupport = "BaseSupport";
        public const string ExitCode_EndSupport = "EndSupport";
        public const string ExitCode_BaseDirection = "BaseDirection";
        public const string ExitCode_EndPoint = "EndPoint";
        public const string ExitCode_AdjustView = "AdjustView";
        // User Interaction
        public const string position_Begining = "begining"; // do not translate
        public const string position_End = "end"; // do not translate
        public const string position_Middle = "middle"; // do not translate
    }
    /// <summary>
    /// Stores points used in all SmartFloors
    /// </summary>
    public class PointCollection
    {
        /// <summary>
        /// This shorter form leaves fieldPoint, topOrBottomPoint, topOrBottomPointIntersection and
        /// lastPoint null, so code reading those fields has to allow for that.
        /// </summary>
        public PointCollection(XYZ top, XYZ bottom, FloorType floorType, bool castFloor)
        {
            this.top = top;
            this.bottom = bottom;
            this.floorType = floorType;
            this.castFloor = castFloor;
        }
        public PointCollection(XYZ top, XYZ bottom, XYZ fieldPoint,
            XYZ topOrBottomPoint, XYZ topOrBottomPointIntersection, XYZ lastPoint,
            FloorType floorType, bool castFloor)
        {
            this.top = top;
            this.bottom = bottom;
            this.fieldPoint = fieldPoint;
            this.topOrBottomPoint = topOrBottomPoint;
            this.topOrBottomPointIntersection = topOrBottomPointIntersection;
            this.lastPoint = lastPoint;
            this.floorType = floorType;
            this.castFloor = castFloor;
        }
        public XYZ top;
        public XYZ bottom;
        public XYZ fieldPoint;
        public XYZ topOrBottomPoint;
        public XYZ topOrBottomPointIntersection;
        public XYZ lastPoint;
        public FloorType floorType;
        public bool castFloor;
    }
    /// <summary>
    /// Stores layout points
    /// </summary>
    public class LayoutPoints
    {
        /// <summary>
        /// Pairs one layout point with the floor type to use there and whether it is flagged as a
        /// cast floor.
        /// </summary>
        public LayoutPoints(FloorType floorType, XYZ point, bool castFloor)
        {
            this.floorType = floorType;
            this.point = point;
            this.castFloor = castFloor;
        }
        public FloorType floorType;
        public XYZ point;
        public bool castFloor;
    }
    /// <summary>
    /// Stores inposition widths, panel width and length and floor offset
    /// </summary>
    public class SettingsParameters
    {
        /// <summary>
        /// Values are stored as given with no range checks, so zero or negative widths, lengths and
        /// offsets pass through unchanged.
        /// </summary>
        public SettingsParameters(double inpositionBaseWidth, double inpositionEndWidth,
            double inpositionDirectionWidth, double inpositionFieldWidth,
            double panelWidth, double panelLength, double floorOffset)
        {
            this.inpositionBaseWidth = inpositionBaseWidth;
            this.inpositionEndWidth = inpositionEndWidth;
            this.inpositionDirectionWidth = inpositionDirectionWidth;
            this.inpositionFieldWidth = inpositionFieldWidth;
            this.panelWidth = panelWidth;
            this.panelLength = panelLength;
            this.floorOffset = floorOffset;
        }

        /// <summary>
        /// Leaves every setting at 0 until assigned.
        /// </summary>
        public SettingsParameters() { }
        public double inpositionBaseWidth;
        public double inpositionEndWidth;
        public double inpositionDirectionWidth;
        public double inpositionFieldWidth;
        public double panelWidth;
        public double panelLength;
        public double floorOffset;
    }
}
