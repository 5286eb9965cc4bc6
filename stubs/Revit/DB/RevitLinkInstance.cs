// Stand-in for Revit's Autodesk.Revit.DB.RevitLinkInstance: a linked model placed in the host.
namespace Autodesk.Revit.DB
{
    public class RevitLinkInstance : Instance
    {
        private readonly Document _linkDocument;

        public RevitLinkInstance(Document host, Document linkDocument) : base(host)
        {
            _linkDocument = linkDocument;
        }

        public Document GetLinkDocument() => _linkDocument;
    }
}
