// Stand-in for Revit's Autodesk.Revit.DB.Definitions: the parameters of a shared parameter file's
// group; Create adds one with a new GUID and writes the file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Definitions : IEnumerable<Definition>
    {
        private readonly DefinitionGroup _group;
        private readonly List<ExternalDefinition> _definitions = new List<ExternalDefinition>();

        internal Definitions(DefinitionGroup group) { _group = group; }

        /// <summary>The definition of the name, or null.</summary>
        public Definition get_Item(string name) => _definitions.FirstOrDefault(d => d.Name == name);

        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            if (string.IsNullOrEmpty(options.Name) || get_Item(options.Name) != null)
                throw new ArgumentException("The name is empty or already used in the group.");
            var definition = Add(options.Name, Guid.NewGuid(), options.DataType, options.Visible);
            _group.File.Save();
            return definition;
        }

        internal ExternalDefinition Add(string name, Guid guid, ForgeTypeId dataType, bool visible)
        {
            var definition = new ExternalDefinition(name, guid, dataType, visible);
            _definitions.Add(definition);
            return definition;
        }

        public IEnumerator<Definition> GetEnumerator() => _definitions.Cast<Definition>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
