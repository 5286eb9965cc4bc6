using System.Collections.Generic;
using System.Linq;
using AlvoNo.SplitExtentions.Models;
using Autodesk.Revit.DB;

namespace AlvoNo.SplitExtentions.Persistance.Schemas
{
    /// <summary>
    /// The layout of a host (its sides, regions and panels), kept on the host element.
    /// </summary>
    public class HostInfoPersistanceSchema : PersistanceSchemaBase
    {
        public HostInfo Load(Element host)
        {
            var info = LoadXml<HostInfo>(host);
            if (info != null)
            {
                info.Schema = this;
            }
            return info;
        }

        public void Save(Element host, HostInfo info)
        {
            SaveXml(host, info);
        }

        /// <summary>
        /// The layouts of every element of the document that has one.
        /// </summary>
        public List<HostInfo> GetAll(Document doc)
        {
            return new FilteredElementCollector(doc).WhereElementIsNotElementType()
                .Where(HasInfo)
                .Select(Load)
                .Where(i => i != null)
                .ToList();
        }
    }
}
