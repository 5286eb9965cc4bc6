/*
 * Holds a void family instance together with its type, as returned by the document-based
 * FindAppropriateVoidSymbolForFloor. Both properties are null after the parameterless constructor.
 */
namespace AlvoNo.Revit.SmartFloors.Functions
{
    using Autodesk.Revit.DB;
    public class VoidSpacingPair
    {
        public FamilyInstance VoidInstance { get; set; }
        public FamilySymbol VoidSymbol { get; set; }
        public VoidSpacingPair()
        {
            
        }
        public VoidSpacingPair(FamilyInstance voidInstance, FamilySymbol voidSymbol)
        {
            VoidInstance = voidInstance;
            VoidSymbol = voidSymbol;
        }
    }
}
