// Stand-in for Revit's Autodesk.Revit.ApplicationServices.ControlledApplication: the session's
// application settings during start-up (library paths).
using System.Collections.Generic;

namespace Autodesk.Revit.ApplicationServices
{
    public class ControlledApplication
    {
        private IDictionary<string, string> _libraryPaths = new Dictionary<string, string>();

        public IDictionary<string, string> GetLibraryPaths() => new Dictionary<string, string>(_libraryPaths);
        public void SetLibraryPaths(IDictionary<string, string> paths) => _libraryPaths = new Dictionary<string, string>(paths);
        public ProductType Product { get; set; } = ProductType.Architecture;
    }
}
