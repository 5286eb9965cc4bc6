using Autodesk.Revit.DB;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Framing.Symbols
{
    /// <summary>
    /// The symbol chosen for a member.
    /// </summary>
    public class FamilySymbolAndDimensionData
    {
        public FamilySymbolAndDimensionData(FamilySymbol symbol)
        {
            Symbol = symbol;
        }

        public FamilySymbol Symbol { get; }
    }
}
