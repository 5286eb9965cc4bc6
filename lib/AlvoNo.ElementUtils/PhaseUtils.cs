using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// Phases of views and elements.
    /// </summary>
    public static class PhaseUtils
    {
        /// <summary>
        /// The phase of a view (its "Phase" parameter) or of a spatial element; null when it has none.
        /// </summary>
        public static Phase GetPhase(this Element element)
        {
            if (element == null)
            {
                return null;
            }
            Parameter parameter = element.get_Parameter(BuiltInParameter.VIEW_PHASE) ?? element.get_Parameter(BuiltInParameter.ROOM_PHASE_ID);
            return parameter == null ? null : element.Document.GetElement(parameter.AsElementId()) as Phase;
        }

        public static Phase GetPhaseByNameFromDoc(string name, Document document)
        {
            return document.Phases.Cast<Phase>().FirstOrDefault(p => p.Name == name);
        }
    }
}
