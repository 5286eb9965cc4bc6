using System.Collections.Generic;
using System.Xml.Serialization;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;

namespace AlvoNo.SplitExtentions.Persistance
{
    /// <summary>
    /// How panel floors are created from a layout: their floor types, holes, height offset, span
    /// direction, shared parameters and the concrete cantilevers (feet) per kind of support. Saved
    /// per unit system in the user's settings folder.
    /// </summary>
    public class PanelSettings
    {
        public string PrecastFloorType { get; set; } = string.Empty;

        public string CastInPlaceFloorType { get; set; } = string.Empty;

        public bool InsertHoles { get; set; }

        public string HoleType { get; set; } = string.Empty;

        [XmlIgnore]
        public HashSet<string> HoleTypeFiles { get; set; } = new HashSet<string>();

        [XmlIgnore]
        public List<string> ExcludedFiles { get; set; } = new List<string>();

        public double HeightOffsetFromLevel { get; set; }

        public bool SetSpanDirectionByLength { get; set; } = true;

        public string SharedParameterWidthName { get; set; }

        public string SharedParameterLengthName { get; set; }

        [XmlIgnore]
        public string WindowTitle { get; set; }

        public double ConcreteCantileverTopGeneral { get; set; }
        public double ConcreteCantileverBottomGeneral { get; set; }
        public double ConcreteCantileverLeftGeneral { get; set; }
        public double ConcreteCantileverRightGeneral { get; set; }
        public double ConcreteCantileverTopStructuralWall { get; set; }
        public double ConcreteCantileverBottomStructuralWall { get; set; }
        public double ConcreteCantileverLeftStructuralWall { get; set; }
        public double ConcreteCantileverRightStructuralWall { get; set; }
        public double ConcreteCantileverStartSupportLengthStructuralWall { get; set; }
        public double ConcreteCantileverEndSupportLengthStructuralWall { get; set; }
        public double ConcreteCantileverTopStructuralFraming { get; set; }
        public double ConcreteCantileverBottomStructuralFraming { get; set; }
        public double ConcreteCantileverLeftStructuralFraming { get; set; }
        public double ConcreteCantileverRightStructuralFraming { get; set; }
        public double ConcreteCantileverStartSupportLengthStructuralFraming { get; set; }
        public double ConcreteCantileverEndSupportLengthStructuralFraming { get; set; }
        public double ConcreteCantileverTopGrid { get; set; }
        public double ConcreteCantileverBottomGrid { get; set; }
        public double ConcreteCantileverLeftGrid { get; set; }
        public double ConcreteCantileverRightGrid { get; set; }

        [XmlIgnore]
        public DisplayUnit DisplayUnit { get; set; }

        /// <summary>
        /// The saved settings of the unit system; the defaults when none are saved.
        /// </summary>
        public static PanelSettings Open(DisplayUnit displayUnit)
        {
            var settings = ApplicationData.DeserializeXml(typeof(PanelSettings), GetFileName(displayUnit), true) as PanelSettings
                ?? new PanelSettings();
            settings.DisplayUnit = displayUnit;
            return settings;
        }

        public void Save()
        {
            ApplicationData.SerializeXml(this, GetFileName(DisplayUnit));
        }

        private static string GetFileName(DisplayUnit displayUnit)
        {
            return "FloorPanelSettings" + (displayUnit == DisplayUnit.IMPERIAL ? "Imperial" : "Metric") + ".xml";
        }
    }
}
