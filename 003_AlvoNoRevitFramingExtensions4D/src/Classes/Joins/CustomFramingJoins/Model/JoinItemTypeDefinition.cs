using AlvoNo.ElementUtils;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.Utilities;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// The member type of a join item.
    /// </summary>
    public class JoinItemTypeDefinition
    {
        public FamilySymbol Symbol { get; set; }

        /// <summary>
        /// When set, the item's depth comes from the layer it joins rather than from the type.
        /// </summary>
        public bool IsDepthDefinedByExternalSources { get; set; }

        /// <summary>
        /// The type's symbol; when the depth comes from the joining layer, the type of its family whose
        /// width ("b") is the width given, made by duplicating the symbol when the family has none.
        /// </summary>
        public FamilySymbol GetSymbol(Document doc, double width)
        {
            if (!IsDepthDefinedByExternalSources)
            {
                return Symbol;
            }
            foreach (ElementId id in Symbol.Family.GetFamilySymbolIds())
            {
                if (doc.GetElement(id) is FamilySymbol symbol && BeamUtils.GetB(symbol).IsDoublesEqual(width))
                {
                    return symbol;
                }
            }
            FamilySymbol sized = (FamilySymbol)Symbol.Duplicate(Symbol.Name + " " + width.CovertFromApiWithRoundingLengthOnly(doc));
            sized.LookupParameter("b").Set(width);
            return sized;
        }
    }
}
