// Stand-in for Revit's Autodesk.Revit.UI.RibbonPanel: records the items an add-in adds, in order.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.UI
{
    public class RibbonPanel
    {
        private readonly List<RibbonItem> _items = new List<RibbonItem>();

        internal RibbonPanel(string tabName, string name)
        {
            TabName = tabName;
            Name = name;
            Title = name;
        }

        public string TabName { get; }
        public string Name { get; set; }
        public string Title { get; set; }

        /// <summary>Number of separators added (the stand-in keeps no other trace of them).</summary>
        public int SeparatorCount { get; private set; }

        /// <summary>Index in GetItems() of the first item after the slide-out, or -1.</summary>
        public int SlideOutIndex { get; private set; } = -1;

        public RibbonItem AddItem(RibbonItemData data)
        {
            var item = data.Create();
            _items.Add(item);
            return item;
        }

        public IList<RibbonItem> AddStackedItems(RibbonItemData first, RibbonItemData second, RibbonItemData third) =>
            new[] { first, second, third }.Select(AddItem).ToList();

        public void AddSeparator() => SeparatorCount++;

        public void AddSlideOut() => SlideOutIndex = _items.Count;

        public IList<RibbonItem> GetItems() => _items.ToList();
    }
}
