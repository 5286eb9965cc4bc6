using Autodesk.Revit.UI;

namespace AlvoNo.Revit.MenuBuilder
{
    public static class MenuCreator
    {
        /// <summary>
        /// Creates the panel on the tab (creating the tab when Revit does not have it yet) and puts
        /// the panel's items on it.
        /// </summary>
        public static void Create(UIControlledApplication application, Panel panel, string tabName)
        {
            if (!application.Tabs.Contains(tabName))
            {
                application.CreateRibbonTab(tabName);
            }
            panel.CreatedPanel = application.CreateRibbonPanel(tabName, panel.Id);
            panel.CreatedPanel.Title = panel.Name;

            foreach (MenuItem item in panel.Items)
            {
                if (item is Command command)
                {
                    command.CreatedButton = (PushButton)panel.CreatedPanel.AddItem(command.CreateData());
                    command.CreatedButton.Enabled = command.Enabled;
                    RibbonImages.TrySet(command.CreatedButton, command.LargeImage);
                }
                else if (item is DropDownButton dropDown)
                {
                    dropDown.CreatedButton = (PulldownButton)panel.CreatedPanel.AddItem(new PulldownButtonData(dropDown.Name, dropDown.Text));
                    RibbonImages.TrySet(dropDown.CreatedButton, dropDown.LargeImage);
                    foreach (MenuItem subItem in dropDown.Items)
                    {
                        if (subItem is Command subCommand)
                        {
                            subCommand.CreatedButton = dropDown.CreatedButton.AddPushButton(subCommand.CreateData());
                            subCommand.CreatedButton.Enabled = subCommand.Enabled;
                            RibbonImages.TrySet(subCommand.CreatedButton, subCommand.LargeImage);
                        }
                        else if (subItem is Separator)
                        {
                            dropDown.CreatedButton.AddSeparator();
                        }
                    }
                }
            }
        }
    }
}
