// Stand-in for Revit's Autodesk.Revit.UI.PulldownButton: records the buttons and separators it drops down.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.UI
{
    public class PulldownButton : RibbonButton
    {
        private readonly List<PushButton> _items = new List<PushButton>();

        internal PulldownButton(PulldownButtonData data) : base(data) { }

        /// <summary>Indexes in GetItems() before which a separator stands.</summary>
        public List<int> SeparatorIndexes { get; } = new List<int>();

        public PushButton AddPushButton(PushButtonData data)
        {
            var button = new PushButton(data);
            _items.Add(button);
            return button;
        }

        public void AddSeparator() => SeparatorIndexes.Add(_items.Count);

        public IList<PushButton> GetItems() => _items.ToList();
    }
}
