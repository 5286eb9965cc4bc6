// Stand-in for Revit's Autodesk.Revit.DB.ReferencePlane: a plane drawn as a line from its free end to its bubble end.
namespace Autodesk.Revit.DB
{
    public class ReferencePlane : Element
    {
        public ReferencePlane(Document document, XYZ freeEnd, XYZ bubbleEnd) : base(document)
        {
            FreeEnd = freeEnd;
            BubbleEnd = bubbleEnd;
            Category = new Category(BuiltInCategory.OST_CLines);
        }

        public XYZ FreeEnd { get; }
        public XYZ BubbleEnd { get; }
    }
}
