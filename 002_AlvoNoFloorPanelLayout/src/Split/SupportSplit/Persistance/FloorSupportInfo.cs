/*
 * Root record that PersistanceSchema stores on an element: the edge infos plus the inner supports,
 * with helpers that list the support Guids already in use and the curves of the inner split lines.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using AlvoNo.Utilities.SerializationUtils;
using System.Collections.Generic;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance
{
    public class FloorSupportInfo
    {
        public List<EdgeInfo> EdgeInfos { get; set; }
        
        public List<InnerSupportInfo> InnerSupports
        {
            get { return _innerSupports; }
            set { _innerSupports = value; }
        }

        public List<string> ExsitingEdgeSupportGuids()
        {
            // Distinct over all edges; throws if EdgeInfos was never assigned, because unlike
            // InnerSupports it has no default list.
            return EdgeInfos.Select(x => x.Support.Guid).Distinct().ToList();
        }
        
        public List<string> ExsitingInnerSupportGuids()
        {
            var result = new List<string>();
            // Distinct runs per inner support only, so a Guid listed by two inner supports appears
            // twice in the result.
            foreach (var innerSupport in InnerSupports)
            {
                result.AddRange(innerSupport.Supports.Select(x => x.Guid).Distinct().ToList());
            }

            return result;
        }

        public List<Curve> ExsitingInnerSupportCurves()
        {
            var result = new List<Curve>();
            foreach (var innerSupport in InnerSupports)
            {
                // One curve per inner support, in list order, read from the serializable wrapper.
                result.Add(innerSupport.SplitCurve.Curve);
            }

            return result;
        }

        private List<InnerSupportInfo> _innerSupports =
            new List<InnerSupportInfo>();
    }
}
