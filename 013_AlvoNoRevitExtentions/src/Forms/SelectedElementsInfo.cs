/*
 * Holds a snapshot of one Revit element: its id, insertion point and host, plus optional facing,
 * hand orientation and rotation values, all as settable properties with no validation.
 */
#region Namespaces
using Autodesk.Revit.DB;
#endregion

namespace AlvoNo.Revit.Extentions.Forms;
public class SelectedElementsInfo
{
    private ElementId _id;
    private XYZ _insertionPoint;
    private Element _host;
    private XYZ _facingOrientation;
    private XYZ _handOrientation;
    private double _rotation;

    public XYZ HandOrientation
    {
        get { return _handOrientation; }
        set { _handOrientation = value; }
    }

    public XYZ FacingOrientation
    {
        get { return _facingOrientation; }
        set { _facingOrientation = value; }
    }

    public double Rotation
    {
        get { return _rotation; }
        set { _rotation = value; }
    }

    public Element Host
    {
        get { return _host; }
        set { _host = value; }
    }

    /// <summary>
    /// With this form, facing and hand orientation stay null and rotation stays 0 unless set later.
    /// </summary>
    public SelectedElementsInfo(ElementId id, XYZ insertionPoint, Element host)
    {
        _id = id;
        _insertionPoint = insertionPoint;
        _host = host;
    }

    /// <summary>
    /// Facing comes before rotation and hand orientation comes last, which differs from the order
    /// the properties are declared in.
    /// </summary>
    public SelectedElementsInfo(ElementId id, XYZ insertionPoint, Element host, XYZ facing, double rotation, XYZ handOrientation)
   {
      _id = id;
      _insertionPoint = insertionPoint;
      _host = host;
      _facingOrientation = facing;
      _rotation = rotation;
      _handOrientation = handOrientation;
   }
    public XYZ InsertionPoint
    {
        get { return _insertionPoint; }
        set { _insertionPoint = value; }
    }

    public ElementId Id
    {
        get { return _id; }
        set { _id = value; }
    }
}
