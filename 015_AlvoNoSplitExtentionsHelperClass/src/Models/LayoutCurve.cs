using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using AlvoNo.ElementUtils.StorageClasses;
using Autodesk.Revit.DB;

namespace AlvoNo.SplitExtentions.Models
{
    /// <summary>
    /// A line of a layout, drawn as a model line in the region or panel layout line style (or as
    /// an instance of the layout line family): a region's border, or a cut between panels. It
    /// knows its host, side, regions and panels.
    /// </summary>
    public class LayoutCurve
    {
        public static string FamilyName_RegionLayoutCurve = "Region Layout Line.rfa";
        public static string SymbolName_RegionLayoutCurve = "Region Layout Line";
        public static string FamilyName_PanelLayoutCurve = "Panel Layout Line.rfa";
        public static string SymbolName_PanelLayoutCurve = "Panel Layout Line";

        public static bool UseFamilyForLayoutCurves { get; set; }

        public static bool UseFamilyForPanelLayoutCurves { get; set; }

        public static Family RegionLayoutCurveFamily { get; set; }

        public static FamilySymbol RegionLayoutCurveSymbol { get; set; }

        public static Family PanelLayoutCurveFamily { get; set; }

        public static FamilySymbol PanelLayoutCurveSymbol { get; set; }

        /// <summary>
        /// The unique id of the model line.
        /// </summary>
        public string UID { get; set; }

        public string HostGuid { get; set; }

        public List<string> HostSideGuids { get; set; } = new List<string>();

        public List<string> MainPanelGuids { get; set; } = new List<string>();

        public List<string> SidePanelGuids { get; set; } = new List<string>();

        /// <summary>
        /// Whether the curve is a region's border (else a cut between panels).
        /// </summary>
        public bool IsRegionCurve { get; set; }

        public SerializableCurveGeneral StoredCurve { get; set; } = new SerializableCurveGeneral();

        [XmlIgnore]
        public Document Document { get; set; }

        /// <summary>
        /// The curve of the line drawn (a model line or a line-based instance); the stored curve
        /// when the line is not in the document.
        /// </summary>
        [XmlIgnore]
        public Curve ModelCurveCurve
        {
            get
            {
                var element = Document != null && UID != null ? Document.GetElement(UID) : null;
                return (element as CurveElement)?.GeometryCurve ?? (element?.Location as LocationCurve)?.Curve ?? StoredCurve.Curve;
            }
        }

        /// <summary>
        /// The region and panel layout line styles (subcategories of Lines), made when missing.
        /// </summary>
        public static void CreateLayoutLinesGraphicalStyles(Document doc)
        {
            GetLineStyle(doc, true);
            GetLineStyle(doc, false);
        }

        internal static GraphicsStyle GetLineStyle(Document doc, bool region)
        {
            var name = region ? SymbolName_RegionLayoutCurve : SymbolName_PanelLayoutCurve;
            var lines = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            var sub = lines.SubCategories.get_Item(name) ?? doc.Settings.Categories.NewSubcategory(lines, name);
            return sub.GetGraphicsStyle(GraphicsStyleType.Projection);
        }

        internal bool IsSameCurve(Curve curve)
        {
            var own = StoredCurve.Curve;
            return own != null && AlvoNo.Geometry.CurveUtils.IsCurvesEqual(own, curve, 0.0001);
        }

        internal LayoutCurve CopyFor(string sidePanelGuid)
        {
            var copy = (LayoutCurve)MemberwiseClone();
            copy.HostSideGuids = HostSideGuids.ToList();
            copy.MainPanelGuids = MainPanelGuids.ToList();
            copy.SidePanelGuids = SidePanelGuids.ToList();
            return copy;
        }
    }
}
