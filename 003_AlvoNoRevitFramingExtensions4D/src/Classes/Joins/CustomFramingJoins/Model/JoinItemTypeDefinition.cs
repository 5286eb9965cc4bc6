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
        /// The type's symbol; this fragment holds one symbol per type, so the width picks no other.
        /// </summary>
        public FamilySymbol GetSymbol(Document doc, double width)
        {
            return Symbol;
        }
    }
}
