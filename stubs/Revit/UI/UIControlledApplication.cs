// Stand-in for Revit's Autodesk.Revit.UI.UIControlledApplication: what an add-in's OnStartup gets.
// It records the ribbon tabs and panels the add-in creates.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.UI
{
    public class UIControlledApplication
    {
        private readonly List<string> _tabs = new List<string> { "Add-Ins" };
        private readonly List<RibbonPanel> _panels = new List<RibbonPanel>();

        public ControlledApplication ControlledApplication { get; } = new ControlledApplication();

        public IList<string> Tabs => _tabs.ToList();

        public void CreateRibbonTab(string tabName)
        {
            if (_tabs.Contains(tabName))
                throw new ArgumentException("Tab " + tabName + " already exists.");
            _tabs.Add(tabName);
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!_tabs.Contains(tabName))
                throw new ArgumentException("Tab " + tabName + " does not exist.");
            if (_panels.Any(p => p.TabName == tabName && p.Name == panelName))
                throw new ArgumentException("Panel " + panelName + " already exists.");
            var panel = new RibbonPanel(tabName, panelName);
            _panels.Add(panel);
            return panel;
        }

        /// <summary>Every panel of every tab, in the order the add-ins created them.</summary>
        public IList<RibbonPanel> AllPanels => _panels.ToList();
    }
}
