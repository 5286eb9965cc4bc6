// Stand-in for Revit's Autodesk.Revit.DB.Parameter: a value of an element, stored as a double, an
// integer, a string or an element id. Set is undone when the transaction rolls back.
using System;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public class Parameter
    {
        private object _value;

        internal Parameter(Element element, Definition definition, StorageType storageType, Guid guid, bool isReadOnly, object value)
        {
            Element = element;
            Definition = definition;
            StorageType = storageType;
            GUID = guid;
            IsShared = guid != Guid.Empty;
            IsReadOnly = isReadOnly;
            _value = value;
        }

        public Element Element { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public Guid GUID { get; }
        public bool IsShared { get; }
        public bool IsReadOnly { get; set; }
        public bool HasValue => _value != null;

        public double AsDouble() => _value is double d ? d : _value is int i ? i : 0;
        public int AsInteger() => _value is int i ? i : 0;
        public string AsString() => StorageType == StorageType.String ? _value as string : null;
        public ElementId AsElementId() => _value as ElementId ?? ElementId.InvalidElementId;

        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double: return AsDouble().ToString(CultureInfo.InvariantCulture);
                case StorageType.Integer: return AsInteger().ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId: return Element?.Document?.GetElement(AsElementId())?.Name ?? AsElementId().ToString();
                default: return AsString();
            }
        }

        public bool Set(double value) => Store(StorageType.Double, value);
        public bool Set(int value) => StorageType == StorageType.Double ? Store(StorageType.Double, (double)value) : Store(StorageType.Integer, value);
        public bool Set(string value) => Store(StorageType.String, value);
        public bool Set(ElementId value) => Store(StorageType.ElementId, value);

        private bool Store(StorageType type, object value)
        {
            if (IsReadOnly)
                throw new InvalidOperationException("The parameter " + Definition.Name + " is read-only.");
            if (type != StorageType)
                throw new ArgumentException("The parameter " + Definition.Name + " stores " + StorageType + ", not " + type + ".");
            object old = _value;
            _value = value;
            Element?.Document?.RecordUndo(() => _value = old);
            return true;
        }
    }
}
