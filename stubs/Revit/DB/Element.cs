// Stand-in for Revit's Autodesk.Revit.DB.Element: an element held by a stand-in Document, with its
// parameters. AddParameter is the stand-in's own way for a test to give an element a parameter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Element
    {
        private readonly List<Parameter> _parameters = new List<Parameter>();

        public Element(Document document)
        {
            Document = document;
            UniqueId = Guid.NewGuid().ToString();
            document?.Add(this);
        }

        public Document Document { get; }
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId { get; }
        public virtual string Name { get; set; } = "";
        private Category _category;

        /// <summary>Setting the category gives the element the parameters bound to it.</summary>
        public Category Category { get => _category; set { _category = value; Document?.ParameterBindings.Apply(this); } }
        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;
        public ElementId TypeId { get; set; } = ElementId.InvalidElementId;
        public bool IsValidObject => Document != null && Document.GetElement(Id) == this;

        public ElementId GetTypeId() => TypeId;

        public Parameter AddParameter(string name, StorageType storageType, object value = null,
            BuiltInParameter builtInParameter = BuiltInParameter.INVALID, Guid guid = default, bool isReadOnly = false)
        {
            var parameter = new Parameter(this, new Definition(name, builtInParameter) { DataType = SharedParameterDataType.SpecOf(storageType) }, storageType, guid, isReadOnly, value);
            _parameters.Add(parameter);
            return parameter;
        }

        public ParameterSet Parameters => new ParameterSet(_parameters);

        public Parameter LookupParameter(string name) => _parameters.FirstOrDefault(p => p.Definition.Name == name);

        public IList<Parameter> GetParameters(string name) => _parameters.Where(p => p.Definition.Name == name).ToList();

        public IList<Parameter> GetOrderedParameters() => _parameters.ToList();

        public Parameter get_Parameter(BuiltInParameter parameter) =>
            _parameters.FirstOrDefault(p => p.Definition.BuiltInParameter == parameter && parameter != BuiltInParameter.INVALID);

        public Parameter get_Parameter(Guid guid) => _parameters.FirstOrDefault(p => p.GUID == guid && guid != Guid.Empty);

        public Location Location { get; set; }

        // Extensible storage: one entity per schema, undone when the transaction rolls back.
        private readonly Dictionary<Guid, ExtensibleStorage.Entity> _entities = new Dictionary<Guid, ExtensibleStorage.Entity>();

        public ExtensibleStorage.Entity GetEntity(ExtensibleStorage.Schema schema) =>
            _entities.TryGetValue(schema.GUID, out var entity) ? entity.Copy() : new ExtensibleStorage.Entity();

        public void SetEntity(ExtensibleStorage.Entity entity)
        {
            var guid = entity.Schema.GUID;
            var had = _entities.TryGetValue(guid, out var old);
            _entities[guid] = entity.Copy();
            Document?.RecordUndo(() => { if (had) _entities[guid] = old; else _entities.Remove(guid); });
        }

        public bool DeleteEntity(ExtensibleStorage.Schema schema)
        {
            if (!_entities.TryGetValue(schema.GUID, out var old))
                return false;
            _entities.Remove(schema.GUID);
            Document?.RecordUndo(() => _entities[schema.GUID] = old);
            return true;
        }

        public IList<Guid> GetEntitySchemaGuids() => _entities.Keys.ToList();
        /// <summary>None for an element whose shape the stand-in does not know.</summary>
        public virtual BoundingBoxXYZ get_BoundingBox(View view) => null;

        /// <summary>The view that owns a view-specific element (invalid for model elements).</summary>
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;

        /// <summary>The element's geometry; none unless the element's class builds some.</summary>
        public virtual GeometryElement get_Geometry(Options options) => null;

        /// <summary>The parameter of a definition bound to the element's category (see BindingMap).</summary>
        internal void AddBoundParameter(Definition definition)
        {
            if (_parameters.Any(p => BindingMap.Same(p.Definition, definition)))
                return;
            var guid = (definition as ExternalDefinition)?.GUID ?? Guid.Empty;
            var parameter = new Parameter(this, definition, SharedParameterDataType.StorageOf(definition.GetDataType()), guid, false, null);
            _parameters.Add(parameter);
            Document?.RecordUndo(() => _parameters.Remove(parameter));
        }

        internal void RemoveBoundParameter(Definition definition)
        {
            var parameter = _parameters.FirstOrDefault(p => BindingMap.Same(p.Definition, definition));
            if (parameter == null)
                return;
            int index = _parameters.IndexOf(parameter);
            _parameters.Remove(parameter);
            Document?.RecordUndo(() => _parameters.Insert(index, parameter));
        }
    }
}
