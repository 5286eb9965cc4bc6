/*
 * Pairs a Revit family symbol with power and length values and formats all three as one
 * semicolon-separated string.
 */
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.Extentions.Calculate.Heating
{
    public class RadiatorSymbolInfo
    {
        public FamilySymbol symbol;
        public double Power;
        public double Length;

        public RadiatorSymbolInfo(FamilySymbol symbol, double Power, double Length)
        {
            this.symbol = symbol;
            this.Power = Power;
            this.Length = Length;
        }

        public override string ToString()
        {
            // Reading symbol.Id throws if symbol is null, and the doubles are formatted with the
            // current culture.
            return "symbolId=" + symbol.Id.ToString() + ";" + "Power=" + Power.ToString() + ";" + "Length=" + Length.ToString();
        }
    }
}
