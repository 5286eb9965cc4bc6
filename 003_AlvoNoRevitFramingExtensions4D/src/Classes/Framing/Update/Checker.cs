/*
 * Defines two small data types: a point paired with a flag marking whether an element created at
 * that position by opening protection boxes must be kept, and a holder of left and right segment
 * counts that reports whether exactly one segment exists across both sides.
 */
using System.Drawing;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Framing.Update;

public class InersectionResult
{
    public XYZ Point;

    public bool DoNotDeleteElementCreatedInThisPositionByOpeningProtectionBoxes;

    public InersectionResult(XYZ point, bool doNotDeleteElementCreatedInThisPositionByOpeningProtectionBoxes)
    {
        Point = point;
        DoNotDeleteElementCreatedInThisPositionByOpeningProtectionBoxes = doNotDeleteElementCreatedInThisPositionByOpeningProtectionBoxes;
    }
}

public class LeftRightManager
{
    private int _leftSegmentsCount;

    private int _rightSegmentsCount;

    public LeftRightManager(int leftSegmentsCount, int rightSegmentsCount)
    {

        _leftSegmentsCount = leftSegmentsCount;
        _rightSegmentsCount = rightSegmentsCount;
    }

    /// <summary>
    /// Returns true only when the counts are (1, 0) or (0, 1); for example (1, 1), (2, 0) or (0, 0)
    /// all reach the final false.
    /// </summary>
    public bool IsTopOrBottomSegmentSingleOne()
    {
        try
        {

            if (_leftSegmentsCount == 1 && _rightSegmentsCount == 0)
            {
                return true;
            }

            if (_leftSegmentsCount == 0 && _rightSegmentsCount == 1)
            {
                return true;
            }
        }
        catch
        {
        }

        return false;
    }
}
