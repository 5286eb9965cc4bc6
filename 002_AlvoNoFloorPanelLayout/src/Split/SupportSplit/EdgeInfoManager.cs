/*
 * Converts pre-edge infos, each holding an edge curve and a support, into forms that can be
 * stored. One method turns them into edge infos with plain endpoints. The other two turn them into
 * inner supports, either one per pre-edge or one merged inner support covering all of them.
 */
using AlvoNo.ElementUtils.StorageClasses;
using AlvoNo.Geometry;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Enums;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;
using System.Collections.Generic;
using System.Linq;
using AlvoNo.Revit.Extentions.Serialization;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit
{
    public class EdgeInfoManager
    {
        /// <summary>
        /// Endpoint 0 becomes StartPoint and endpoint 1 becomes EndPoint, each copied into the
        /// storage XYZ type.
        /// </summary>
        public static List<EdgeInfo> GetConvertedFromPreEdgeInfo(IList<PreEdgeInfo> preInfos)
        {
            var edgeInfos = new List<EdgeInfo>();
            foreach (var pInfo in preInfos)
            {
                var eInfo = new EdgeInfo
                {
                    StartPoint = new XYZ(CurveUtils.GetEndPoint(pInfo.EdgeLine, 0)), 
                    EndPoint = new XYZ(CurveUtils.GetEndPoint(pInfo.EdgeLine, 1)), 
                    Support = pInfo.Support.Support, 
                    EdgeType = pInfo.EdgeType,
                    CreationMethod = pInfo.CreationMethod,
                    GroupNumber = pInfo.GroupNumber
                };
                edgeInfos.Add(eInfo);
            }

            return edgeInfos;
        }

        /// <summary>
        /// One inner support per pre-edge, each with a single support and EdgeType.Inner; the edge
        /// curve is serialized as the split curve.
        /// </summary>
        public static List<InnerSupportInfo> GetConvertedToInnerSupportsFromPreEdgeInfo(IList<PreEdgeInfo> preInfos)
        {
            var innerSupportInfos = new List<InnerSupportInfo>();

            foreach (var iInfo in preInfos)
            {
                var iSupportInfo = new InnerSupportInfo
                {
                    SplitCurve = new SerializableCurveGeneral
                    {
                        SerializableCurve = SerializableCurveFactory.Create(iInfo.EdgeLine)
                    }, 
                    Supports = new List<Support>{iInfo.Support.Support},
                    EdgeType = EdgeType.Inner, 
                    GroupNumber = iInfo.GroupNumber
                };

                innerSupportInfos.Add(iSupportInfo);
            }

            return innerSupportInfos;
        }

        //чтобы убрать лишние пересечения на плите, когда доп.опора находится в свободной области, чтобы не создавалось плит со стыками
        public static InnerSupportInfo GetConvertedToOneInnerSupportFromPreEdgeInfo(IList<PreEdgeInfo> preInfos)
        {
            var iSupportInfo = new InnerSupportInfo
            {
                Supports = preInfos.Select(x => x.Support.Support).ToList(),
                EdgeType = EdgeType.Inner,
                GroupNumber = preInfos[0].GroupNumber
            };

            // All edge lines are passed to ConnectToOneLineByMostDistantPoints, and the single
            // curve it returns becomes the split curve.
            var splitCurve = CurveUtils.ConnectToOneLineByMostDistantPoints(preInfos.Select(x => x.EdgeLine).ToList());
            iSupportInfo.SplitCurve = new SerializableCurveGeneral
            {
                SerializableCurve = SerializableCurveFactory.Create(splitCurve)
            };

            return iSupportInfo;
        }
    }
}
