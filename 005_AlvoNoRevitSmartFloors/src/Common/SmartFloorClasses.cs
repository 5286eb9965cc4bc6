/*
 * Data classes that describe a smart floor and its supports, plus one geometry test. SmartFloor
 * groups a FloorGeneralInformation with base, end and layout begin/end support records and an
 * OriginalSupports snapshot. The support records store ids, offsets, categories and types, some
 * also thickness and two end points as plain numbers. SmartFloorUpdateInformation and
 * SmartFloorBaseEndChange carry flags on whether supports exist or changed, and
 * InsertionSupportInformation holds the elements and settings chosen for an insertion. Apart from
 * the parallel-wall check in SmartFloorsGeometry, the classes only hold public fields.
 */
using AlvoNo.Geometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using static Autodesk.Revit.DB.SpecTypeId;

namespace AlvoNo.Revit.SmartFloors.Common
{
    /// <summary>
    /// Stores general smart floor information before modifications
    /// </summary>
    public class SmartFloor
    {
        /// <summary>
        /// Leaves every part null, for code that assigns the fields afterwards.
        /// </summary>
        public SmartFloor()
        {
        }

        // Constructor initializes each element of the SmartFloor
        public SmartFloor(FloorGeneralInformation floorGeneralInformation,
            BaseSupport baseSupportWall, EndSupport endSupportWall, LayoutBeginigSupport layoutBeginingSupportWall,
            LayoutEndSupport layoutEndSupportWall,
            OriginalSupports originalWalls)
        {
            // Arguments are stored as given; none is checked for null.
            this.floorGeneralInformation = floorGeneralInformation;
            this.baseSupport = baseSupportWall;
            this.endSupport = endSupportWall;
            this.layoutBeginingSupport = layoutBeginingSupportWall;
            this.layoutEndSupport = layoutEndSupportWall;
            this.originalSupports = originalWalls;
        }

        // Constructor initializes each element of the SmartFloor
        public SmartFloor(FloorGeneralInformation floorGeneralInformation)
        {
            // Only the general information is set; the support fields and originalSupports stay
            // null, so readers must check them.
            this.floorGeneralInformation = floorGeneralInformation;
        }

        public FloorGeneralInformation floorGeneralInformation;
        public BaseSupport baseSupport;
        public EndSupport endSupport;
        public LayoutBeginigSupport layoutBeginingSupport;
        public LayoutEndSupport layoutEndSupport;
        public OriginalSupports originalSupports;
    }
    /// <summary>
    /// Stores smart floor geometry functions
    /// </summary>
    public class SmartFloorsGeometry
    {
        /// <summary>
        /// Check if location curves for two walls are parrarel
        /// </summary>
        public static bool CheckIfLocationLinesAreParrarel(Autodesk.Revit.Creation.Application appCreation,
            Element element1, Element element2)
        {
            Line locationLineWall1 = null;
            XYZ topPointInsertionWall1 = null;
            XYZ bottomPointInsertionWall1 = null;
            XYZ topPointLocationWall1 = null;
            Line contourLine1 = null;
            // Each wall's location line is obtained through the ref arguments of
            // GetWallLinesForContour, called the same way for both elements.
            SmartFloors.Functions.LayoutDistributionCalculations.GetWallLinesForContour(element1, 
                appCreation, 0, ref locationLineWall1, ref topPointInsertionWall1, ref bottomPointInsertionWall1, 
                ref topPointLocationWall1, ref contourLine1);
            Line locationLineWall2 = null;
            XYZ topPointInsertionWall2 = null;
            XYZ bottomPointInsertionWall2 = null;
            XYZ topPointLocationWall2 = null;
            Line contourLine2 = null;
            SmartFloors.Functions.LayoutDistributionCalculations.GetWallLinesForContour(element2, 
                appCreation, 0, ref locationLineWall2, ref topPointInsertionWall2, ref bottomPointInsertionWall2, 
                ref topPointLocationWall2, ref contourLine2);

            // Direction from end 0 to end 1, normalized so the cross product length below equals
            // the sine of the angle between the two walls.
            XYZ normal1 = (CurveUtils.GetEndPoint(locationLineWall1, 1) - CurveUtils.GetEndPoint(locationLineWall1, 0)).Normalize();
            XYZ normal2 = (CurveUtils.GetEndPoint(locationLineWall2, 1) - CurveUtils.GetEndPoint(locationLineWall2, 0)).Normalize();
            var crossProduct = normal2.CrossProduct(normal1);
            var result = crossProduct.GetLength();

            // A cross product shorter than 0.0001 counts as parallel, which covers same and
            // opposite directions and angles up to about 0.0001 radians. Example: (1,0,0) and
            // (-1,0,0) give length 0 and return true; (1,0,0) and (0,1,0) give 1 and return false.
            if (result < 0.0001)
            { 
                return true; 
            }
            return false;
        }
    }

    /// <summary>
    /// Carries one smart floor, a distance, the support ids and update flags; baseExists and
    /// endExists start true, while both changed flags start false.
    /// </summary>
    public class SmartFloorUpdateInformation
    {
        public SmartFloor smartFloor;
        public double distance; 
        /// <summary>
        /// The ids are typed object, so any value fits, and readers must cast back to whatever type
        /// the writer stored.
        /// </summary>
        public object baseId;
        public object endId;
        public bool baseExists = true;
        public bool endExists = true;
        public bool baseChanged;
        public bool endChanged;
    }

    /// <summary>
    /// Holds only the two change flags, both false until set.
    /// </summary>
    public class SmartFloorBaseEndChange
    {
        public bool baseChanged;
        public bool endChanged;
    }
    /// <summary>
    /// Stores information on a spacing element
    /// </summary>
    public class SpacingInformation
    {
        /// <summary>
        /// Stores a position and a length as given, with no check on either.
        /// </summary>
        public SpacingInformation(XYZ spacingPosition, double length)
        {
            this.spacingPosition = spacingPosition;
            this.length = length;
        }

        public XYZ spacingPosition;
        public double length;
    }

    /// <summary>
    /// Stores original (non modified) insertion supports data
    /// </summary>
    public class InsertionSupportInformation
    {
        /// <summary>
        /// Fields start null, zero or false, except the two parameter names, which start empty.
        /// </summary>
        public InsertionSupportInformation() { }
        public Element baseSupport;
        public Element endSupport;
        public Element layoutBeginingSupport;
        public Element layoutEndSupport;
        public Level level;
        public double baseImposition;
        public double endImposition;
        public double layoutBeginingImposition;
        public double layoutEndImposition;
        public double floorOffset;
        public FloorType precastFloorType;
        public FloorType castInPlaceFloorType;
        public bool inserVoidSpaces;
        public double panelWidth;
        public double panelLength;
        public string precastFloorThickness;
        public string widthParameterName = string.Empty;
        public string lengthParameterName = string.Empty;
        public int numberOfFloors;
    }

    /// <summary>
    /// Stores information on the supports of a floor
    /// </summary>
    public class OriginalSupports
    {
        public OriginalSupports() { }
        /// <summary>
        /// Only the four ids are set here; type ids, thicknesses, coordinates, newFloors and
        /// castInPlacePosition keep their defaults of 0, false and empty.
        /// </summary>
        public OriginalSupports(long originalBaseSupportId, long originalEndSupportId, long originalLayoutBeginingId, long originalLayoutEndId)
        {
            this.originalBaseSupportId = originalBaseSupportId;
            this.originalEndSupportId = originalEndSupportId;
            this.originalLayoutBeginingId = originalLayoutBeginingId;
            this.originalLayoutEndId = originalLayoutEndId;
        }

        public long originalBaseSupportId;
        public long originalBaseSupportTypeId;
        public double originalBaseSupportThickness;
        /// <summary>
        /// Each support's two end points are stored as six separate doubles rather than XYZ values.
        /// </summary>
        public double originalBaseSupportX1;
        public double originalBaseSupportY1;
        public double originalBaseSupportZ1;
        public double originalBaseSupportX2;
        public double originalBaseSupportY2;
        public double originalBaseSupportZ2;
        public long originalEndSupportId;
        public long originalEndSupportTypeId;
        public double originalEndSupportThickness;
        public double originalEndSupportX1;
        public double originalEndSupportY1;
        public double originalEndSupportZ1;
        public double originalEndSupportX2;
        public double originalEndSupportY2;
        public double originalEndSupportZ2;
        public long originalLayoutBeginingId;
        public long originalLayoutBeginingTypeId;
        public double originalLayoutBeginingThickness;
        public double originalLayoutBeginingX1;
        public double originalLayoutBeginingY1;
        public double originalLayoutBeginingZ1;
        public double originalLayoutBeginingX2;
        public double originalLayoutBeginingY2;
        public double originalLayoutBeginingZ2;
        public long originalLayoutEndId;
        public long originalLayoutEndTypeId;
        public double originalLayoutEndThickness;
        public double originalLayoutEndX1;
        public double originalLayoutEndY1;
        public double originalLayoutEndZ1;
        public double originalLayoutEndX2;
        public double originalLayoutEndY2;
        public double originalLayoutEndZ2;
        public bool newFloors;
        public string castInPlacePosition = string.Empty;
    }
    /// <summary>
    /// Stores information on a base support of a deleted floor
    /// </summary>
    public class BaseSupport
    {
        public BaseSupport() { }
        /// <summary>
        /// Argument order is id, offset, category, type, which differs from the field assignment
        /// order. The type id, thickness and coordinates are left at 0.
        /// </summary>
        public BaseSupport(long baseSupportId, double baseSupportOffset, string baseSupportCategory,
            string baseSupportType)
        {
            this.baseSupportOffset = baseSupportOffset;
            this.baseSupportId = baseSupportId;
            this.baseSupportCategory = baseSupportCategory;
            this.baseSupportType = baseSupportType;
        }
        public long baseSupportId;
        public double baseSupportOffset;
        public string baseSupportCategory;
        public string baseSupportType;
        public long baseSupportTypeId;
        public double baseSupportThickness;
        public double baseSupportX1;
        public double baseSupportY1;
        public double baseSupportZ1;
        public double baseSupportX2;
        public double baseSupportY2;
        public double baseSupportZ2;
    }

    /// <summary>
    /// Stores information on a end support of a deleted floor
    /// </summary>
    public class EndSupport
    {
        public EndSupport() { }
        /// <summary>
        /// Sets id, offset, category and type only; the type id, thickness and end-point
        /// coordinates stay 0.
        /// </summary>
        public EndSupport(long endSupportId, double endSupportOffset, string endSupportCategory,
            string endSupportType)
        {
            this.endSupportId = endSupportId;
            this.endSupportOffset = endSupportOffset;
            this.endSupportCategory = endSupportCategory;
            this.endSupportType = endSupportType;
        }
        public long endSupportId;
        public double endSupportOffset;
        public string endSupportCategory;
        public string endSupportType;
        public long endSupportTypeId;
        public double endSupportThickness;
        public double endSupportX1;
        public double endSupportY1;
        public double endSupportZ1;
        public double endSupportX2;
        public double endSupportY2;
        public double endSupportZ2;

    }
    /// <summary>
    /// Stores information on a begining layout support of a deleted floor
    /// </summary>
    public class LayoutBeginigSupport
    {
        public LayoutBeginigSupport() { }
        /// <summary>
        /// The id argument is an int widened into a long field, so an id outside the int range can
        /// only be set on the field directly.
        /// </summary>
        public LayoutBeginigSupport(int layoutBeginingId, double layoutBeginingOffset, string layoutBeginingCategory,
            string layoutBeginingType)
        {
            this.layoutBeginingId = layoutBeginingId;
            this.layoutBeginingOffset = layoutBeginingOffset;
            this.layoutBeginingCategory = layoutBeginingCategory;
            this.layoutBeginingType = layoutBeginingType;
        }
        public long layoutBeginingId;
        public double layoutBeginingOffset;
        public string layoutBeginingCategory;
        public string layoutBeginingType;
    }
    /// <summary>
    /// Stores information on an end layout support of a deleted floor
    /// </summary>
    public class LayoutEndSupport
    {
        public LayoutEndSupport() { }
        /// <summary>
        /// The id argument is an int stored into a long field; larger ids have to be assigned to
        /// the field directly.
        /// </summary>
        public LayoutEndSupport(int layoutEndId, double layoutEndOffset, string layoutEndCategory,
            string layoutEndType)
        {
            this.layoutEndId = layoutEndId;
            this.layoutEndOffset = layoutEndOffset;
            this.layoutEndCategory = layoutEndCategory;
            this.layoutEndType = layoutEndType;
        }
        public long layoutEndId;
        public double layoutEndOffset;
        public string layoutEndCategory;
        public string layoutEndType;
    }
    /// <summary>
    /// Store general information on a smart floor
    /// </summary>
    public class FloorGeneralInformation
    {
        public FloorGeneralInformation() { }
        /// <summary>
        /// widthParameterName and lengthParameterName are not among the arguments and stay empty.
        /// </summary>
        public FloorGeneralInformation(bool castFloor, long smartFloorId, string smartFloorLevel,
            double floorWidth, double floorLength, double floorDistance, string groupName, bool cut,
           int numberOfFloors)
        {
            this.castFloor = castFloor;
            this.smartFloorId = smartFloorId;
            this.smartFloorLevel = smartFloorLevel;
            this.floorWidth = floorWidth;
            this.floorLength = floorLength;
            this.floorDistance = floorDistance;
            this.groupName = groupName;
            this.cut = cut;
            this.numberOfFloors = numberOfFloors;
        }

        public bool castFloor;
        public long smartFloorId;
        public string smartFloorLevel;
        public double floorWidth;
        public double floorLength;
        public double floorDistance;
        public string groupName;
        public bool cut;
        public string widthParameterName = string.Empty;
        public string lengthParameterName = string.Empty;
        public int numberOfFloors;
    }

    /// <summary>
    /// Holds only the two parameter names, each empty until assigned.
    /// </summary>
    public class WidthLengthParameterConfiguration
    {
        public string widthParameterName = string.Empty;
        public string lengthParameterName = string.Empty;
    }
}
