// Stand-in for Revit's Autodesk.Revit.DB.Family: a loaded family with its types.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Family : Element
    {
        public Family(Document document, string name) : base(document) { Name = name; }

        /// <summary>Adds a type of the family (the stand-in's way of loading one).</summary>
        public FamilySymbol AddSymbol(string name) => new FamilySymbol(Document) { Name = name, Family = this };

        public ISet<ElementId> GetFamilySymbolIds() =>
            new HashSet<ElementId>(new FilteredElementCollector(Document).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(s => s.Family == this).Select(s => s.Id));
    }
}
