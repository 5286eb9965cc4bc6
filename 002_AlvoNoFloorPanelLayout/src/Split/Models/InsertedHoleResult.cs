/*
 * Plain data holder pairing an error message with a Revit element and an XYZ translation.
 */
using Autodesk.Revit.DB;

namespace AlvoNo.FloorPanelLayout.Split.Models
{
    public class InsertedHoleResult
    {
        public string ErrorMsg { get; set; }
        public Element Hole { get; set; }
        public XYZ Translation { get; set; }
    }
}
