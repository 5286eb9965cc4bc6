using System;
using AlvoNo.SplitExtentions.Models;
using Autodesk.Revit.DB;

namespace AlvoNo.SplitExtentions.Persistance.Schemas
{
    /// <summary>
    /// A layout curve's data (its host, side, region and panels), kept on its model line.
    /// </summary>
    public class LayoutCurvePersistanceSchema : PersistanceSchemaBase
    {
        /// <summary>
        /// The schema of the layout curves of panel layouts.
        /// </summary>
        public static LayoutCurvePersistanceSchema CreatePanelingLayoutCurveDataSchema()
        {
            return new LayoutCurvePersistanceSchema
            {
                SchemaGuid = new Guid("9C7B2B1E-4E8F-4A4C-8E0B-6A31F2D5C7A4"),
                SchemaName = "Tools4Revit_PanelingLayoutCurveData",
                Documentation = "Schema for panel layout curve data.",
                FieldName = "LayoutCurveData"
            };
        }

        public LayoutCurve Load(Element curveElement)
        {
            var curve = LoadXml<LayoutCurve>(curveElement);
            if (curve != null)
            {
                curve.UID = curveElement.UniqueId;
                curve.Document = curveElement.Document;
            }
            return curve;
        }

        public void Save(Element curveElement, LayoutCurve curve)
        {
            SaveXml(curveElement, curve);
        }
    }
}
