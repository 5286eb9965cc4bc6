// Stand-in for Revit's Autodesk.Revit.DB.DefinitionGroups: the groups of a shared parameter file;
// Create adds one and writes the file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class DefinitionGroups : IEnumerable<DefinitionGroup>
    {
        private readonly DefinitionFile _file;
        private readonly List<DefinitionGroup> _groups = new List<DefinitionGroup>();

        internal DefinitionGroups(DefinitionFile file) { _file = file; }

        /// <summary>The group of the name, or null.</summary>
        public DefinitionGroup get_Item(string name) => _groups.FirstOrDefault(g => g.Name == name);

        public DefinitionGroup Create(string name)
        {
            if (string.IsNullOrEmpty(name) || get_Item(name) != null)
                throw new ArgumentException("The group name is empty or already used.");
            var group = Add(_groups.Count == 0 ? 1 : _groups.Max(g => g.Id) + 1, name);
            _file.Save();
            return group;
        }

        internal DefinitionGroup Add(int id, string name)
        {
            var group = new DefinitionGroup(_file, id, name);
            _groups.Add(group);
            return group;
        }

        public IEnumerator<DefinitionGroup> GetEnumerator() => _groups.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
