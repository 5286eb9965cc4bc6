/*
 * Records one interior split line of a floor: its curve in a serializable wrapper that starts
 * non-null, the supports along it, an edge type defaulting to Undefined, and a group number.
 */
using System;
using System.Collections.Generic;
using AlvoNo.ElementUtils.StorageClasses;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Enums;
using AlvoNo.Utilities.SerializationUtils;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance
{
    [Serializable]
    public class InnerSupportInfo
    {
        public SerializableCurveGeneral SplitCurve
        {
            get { return _splitCurve; }
            set { _splitCurve = value; }
        }

        public EdgeType EdgeType = EdgeType.Undefined;

        public List<Support> Supports { get; set; }

        public ulong GroupNumber { get; set; }

        private SerializableCurveGeneral _splitCurve =
            new SerializableCurveGeneral();
    }
}
