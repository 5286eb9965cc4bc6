using System;
using AlvoNo.SplitExtentions.Models;
using Autodesk.Revit.DB;

namespace AlvoNo.SplitExtentions.Persistance.Schemas
{
    /// <summary>
    /// Marks a floor created for a panel with the panel it stands for (its GUID and side).
    /// </summary>
    public class CreatedPanelPersistanceSchema : PersistanceSchemaBase
    {
        private static readonly CreatedPanelPersistanceSchema Instance = new CreatedPanelPersistanceSchema
        {
            SchemaGuid = new Guid("4D8C0E55-7A0B-4D39-9B62-0C1E7B4A9F13"),
            SchemaName = "Tools4Revit_CreatedPanelInfo",
            Documentation = "Schema for created panel information.",
            FieldName = "CreatedPanelInfo"
        };

        public static void SaveInfo(Element createdElement, SidePanel panel)
        {
            Instance.SaveXml(createdElement, new SidePanelReference { PanelGuid = panel.GUID, HostSideGuid = panel.HostSideGUID });
        }

        public static bool HasPanelInfo(Element element)
        {
            return Instance.HasInfo(element);
        }
    }
}
