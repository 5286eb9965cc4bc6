// Stand-in for Revit's Autodesk.Revit.DB.Family: a loaded family with its types.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Family : Element
    {
        public Family(Document document, string name) : base(document) { Name = name; }

        private readonly List<KeyValuePair<string, StorageType>> _instanceParameters = new List<KeyValuePair<string, StorageType>>();
        private BuiltInCategory _category = BuiltInCategory.OST_GenericModel;

        /// <summary>Adds a type of the family (the stand-in's way of loading one).</summary>
        public FamilySymbol AddSymbol(string name) => new FamilySymbol(Document) { Name = name, Family = this, Category = new Category(_category) };

        /// <summary>
        /// Reads a placeholder family file's "key=value" lines: Category=&lt;BuiltInCategory&gt;,
        /// FamilyParameter=&lt;BuiltInParameter&gt;:Integer|Double|String:&lt;value&gt;,
        /// InstanceParameter=&lt;name&gt;:Integer|Double|String (each placed instance gets it).
        /// </summary>
        internal void ReadPlaceholder(IEnumerable<string> lines)
        {
            foreach (var line in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                var pair = line.Split(new[] { '=' }, 2);
                if (pair.Length != 2)
                    continue;
                var parts = pair[1].Split(':');
                switch (pair[0].Trim())
                {
                    case "Category":
                        _category = (BuiltInCategory)System.Enum.Parse(typeof(BuiltInCategory), pair[1].Trim());
                        break;
                    case "FamilyParameter":
                        var type = (StorageType)System.Enum.Parse(typeof(StorageType), parts[1]);
                        var bip = (BuiltInParameter)System.Enum.Parse(typeof(BuiltInParameter), parts[0]);
                        object value = type == StorageType.Integer ? (object)int.Parse(parts[2]) : type == StorageType.Double ? (object)double.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture) : parts[2];
                        AddParameter(parts[0], type, value, bip);
                        break;
                    case "InstanceParameter":
                        _instanceParameters.Add(new KeyValuePair<string, StorageType>(parts[0], (StorageType)System.Enum.Parse(typeof(StorageType), parts[1])));
                        break;
                }
            }
        }

        /// <summary>Gives a newly placed instance the family's instance parameters.</summary>
        internal void AddInstanceParameters(Element instance)
        {
            foreach (var p in _instanceParameters)
                instance.AddParameter(p.Key, p.Value);
        }

        public ISet<ElementId> GetFamilySymbolIds() =>
            new HashSet<ElementId>(new FilteredElementCollector(Document).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(s => s.Family == this).Select(s => s.Id));
    }
}
