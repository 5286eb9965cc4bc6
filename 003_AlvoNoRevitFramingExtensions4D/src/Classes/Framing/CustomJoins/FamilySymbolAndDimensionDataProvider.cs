/*
 * Chooses the family symbol for a custom join item and wraps it in FamilySymbolAndDimensionData,
 * sizing it by either the connecting layer width or the core layer width.
 */
using Autodesk.Revit.DB;
using AlvoNo.Revit.FramingExtensions4D.Classes.Framing.Symbols;
using AlvoNo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using AlvoNo.Utilities;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Framing.CustomJoins
{
    public class FamilySymbolAndDimensionDataProvider:IFamilySymbolAndDimensionDataProvider
    {
    
        public FamilySymbolAndDimensionData GetCustomItemSymbol(CustomJoinItemWithType groupItem, Document doc,
            double coreLayerWidth,
            double connectingLayerWidth)
        {
            FamilySymbolAndDimensionData managedJoinSymbolByParameters;
            // The connecting width is used only for items rotated 90 degrees with automatic depth
            // by joining, and only when DoubleUtilities does not judge that width equal to zero;
            // every other case uses the core width.
            if (groupItem.JoinItemDefinition.Rotate90 && groupItem.JoinItemDefinition
                        .RotatedPosition == JoinItemRotatedPositionType.AutomaticDepthByJoining &&
                    !DoubleUtilities.IsDoublesEqual(connectingLayerWidth, 0))
            {
                var flagDepthDefinedByExternalSources = groupItem.TypeDefinition.IsDepthDefinedByExternalSources;
                // The depth flag is forced on just around GetSymbol and then set back to its saved
                // value, so the type definition keeps its own setting for later calls.
                groupItem.TypeDefinition.IsDepthDefinedByExternalSources = true;
                managedJoinSymbolByParameters =
                    new FamilySymbolAndDimensionData(
                        groupItem.TypeDefinition.GetSymbol(doc, connectingLayerWidth));
                groupItem.TypeDefinition.IsDepthDefinedByExternalSources = flagDepthDefinedByExternalSources;
            }
            else
            {
                managedJoinSymbolByParameters = new FamilySymbolAndDimensionData(
                    groupItem.TypeDefinition.GetSymbol(doc, coreLayerWidth));
            }

            return managedJoinSymbolByParameters;
        }
    }
}
