using Autodesk.Revit.DB;
using AlvoNo.Revit.FramingExtensions4D.Classes.Framing.Symbols;
using AlvoNo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Framing.CustomJoins
{
    public interface IFamilySymbolAndDimensionDataProvider
    {
        FamilySymbolAndDimensionData GetCustomItemSymbol(CustomJoinItemWithType groupItem, Document doc,
            double coreLayerWidth,
            double connectingLayerWidth);
    }
}
