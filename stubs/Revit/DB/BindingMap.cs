// Stand-in for Revit's Autodesk.Revit.DB.BindingMap (Document.ParameterBindings): the document's
// parameter definitions and what each is bound to. A bound definition gives every element of the
// binding's categories (instances or types) the parameter, also elements made later; a shared
// definition's parameter carries its GUID. Changes are undone when the transaction rolls back.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class BindingMap
    {
        private readonly Document _document;
        private readonly List<KeyValuePair<Definition, Binding>> _bindings = new List<KeyValuePair<Definition, Binding>>();

        internal BindingMap(Document document) { _document = document; }

        public int Size => _bindings.Count;

        public bool Contains(Definition definition) => IndexOf(definition) >= 0;

        public Binding get_Item(Definition definition)
        {
            int i = IndexOf(definition);
            return i < 0 ? null : _bindings[i].Value;
        }

        /// <summary>Binds a definition not bound yet; false when it is.</summary>
        public bool Insert(Definition definition, Binding binding) => Insert(definition, binding, null);

        /// <summary>The parameter group (where Revit lists the parameter) is not kept by the stand-in.</summary>
        public bool Insert(Definition definition, Binding binding, ForgeTypeId groupTypeId)
        {
            if (definition == null || !(binding is ElementBinding) || Contains(definition))
                return false;
            Set(definition, binding);
            return true;
        }

        /// <summary>Binds the definition anew: elements no longer covered lose the parameter.</summary>
        public bool ReInsert(Definition definition, Binding binding, ForgeTypeId groupTypeId)
        {
            if (definition == null || !(binding is ElementBinding))
                return false;
            Set(definition, binding);
            return true;
        }

        private void Set(Definition definition, Binding binding)
        {
            var old = _bindings.ToList();
            int i = IndexOf(definition);
            var entry = new KeyValuePair<Definition, Binding>(i < 0 ? definition : _bindings[i].Key, binding);
            if (i < 0)
                _bindings.Add(entry);
            else
                _bindings[i] = entry;
            _document.RecordUndo(() => { _bindings.Clear(); _bindings.AddRange(old); });
            foreach (var element in _document.Elements.ToList())
            {
                if (Covers(binding, element))
                    element.AddBoundParameter(entry.Key);
                else
                    element.RemoveBoundParameter(entry.Key);
            }
        }

        /// <summary>Gives an element (whose category was just set) the parameters bound to its category.</summary>
        internal void Apply(Element element)
        {
            foreach (var entry in _bindings)
            {
                if (Covers(entry.Value, element))
                    element.AddBoundParameter(entry.Key);
            }
        }

        private static bool Covers(Binding binding, Element element) =>
            binding is ElementBinding elementBinding && element.Category != null
            && (binding is TypeBinding) == (element is ElementType)
            && elementBinding.Categories.Any(c => c.Id == element.Category.Id);

        private int IndexOf(Definition definition) => _bindings.FindIndex(b => Same(b.Key, definition));

        /// <summary>Two shared definitions are the same parameter when their GUIDs are.</summary>
        internal static bool Same(Definition a, Definition b) =>
            ReferenceEquals(a, b) || a is ExternalDefinition x && b is ExternalDefinition y && x.GUID == y.GUID;
    }
}
