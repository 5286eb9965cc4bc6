// Stand-in for Revit's Autodesk.Revit.DB.Family: a loaded family, whose types are FamilySymbols.
// InstanceParameters is the stand-in's own way to say which parameters each placed instance gets.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Family : Element
    {
        public Family(Document document) : base(document) { }

        public Category FamilyCategory { get; set; }

        /// <summary>The parameters (name, storage type, default value) each instance of this family carries.</summary>
        public List<(string Name, StorageType StorageType, object Value)> InstanceParameters { get; } = new List<(string, StorageType, object)>();
    }
}
