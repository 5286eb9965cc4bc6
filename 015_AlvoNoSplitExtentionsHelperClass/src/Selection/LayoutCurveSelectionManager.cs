using System.Linq;
using Ac.Mui;
using AlvoNo.ElementUtils;
using AlvoNo.SplitExtentions.Enums;
using AlvoNo.SplitExtentions.Models;
using AlvoNo.SplitExtentions.Persistance.Schemas;
using AlvoNo.SplitExtentions.Selection.SelectionFilters;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace AlvoNo.SplitExtentions.Selection
{
    /// <summary>
    /// Picks layout curves: the selected one or one the user clicks, and pairs of curves of one panel.
    /// </summary>
    public static class LayoutCurveSelectionManager
    {
        /// <summary>
        /// The layout curve of the one selected line the filter allows, else of the line the user picks; null on Esc.
        /// </summary>
        public static LayoutCurve GetLayoutCurve(Document doc, LayoutCurvePersistanceSchema schema, ISelectionFilter filter, string prompt)
        {
            var element = doc.GetElementFromSelectionOrPrompt(filter, prompt);
            return element == null ? null : schema.Load(element);
        }

        public static LayoutCurve GetOrSelectPanelLayoutCurveFromRegion(UIDocument uiDoc, LayoutCurvePersistanceSchema schema)
        {
            return GetLayoutCurve(uiDoc.Document, schema, new ProfileLayoutCurveSelectionFilterForRegionModify(schema),
                Localization.GetString("messageSelectLayoutCurveForRegionModification", "Please select layout curve defining Region"));
        }

        /// <summary>
        /// Two layout curves the user picks that bound one panel; false on Esc or when they share no panel.
        /// </summary>
        public static bool GetOrSelectTwoLayoutCurvesFromSamePanel(UIDocument uiDoc, LayoutCurvePersistanceSchema schema, ref LayoutCurve first, ref LayoutCurve second)
        {
            var filter = new ProfileLayoutCurveSelectionFilterForSingleSide(schema);
            var prompt = Localization.GetString("messageSelectTwoLayoutCurvesDefiningRegionOrPane", "Please select two model lines which define Region or Panel");
            var firstElement = uiDoc.PromptUserToSelectInModel(ObjectType.Element, filter, prompt, true);
            var secondElement = firstElement == null ? null : uiDoc.PromptUserToSelectInModel(ObjectType.Element, filter, prompt, true);
            if (secondElement == null)
            {
                return false;
            }
            first = schema.Load(firstElement);
            second = schema.Load(secondElement);
            var firstPanels = first.SidePanelGuids;
            return second.SidePanelGuids.Any(firstPanels.Contains);
        }

        /// <summary>
        /// As GetOrSelectTwoLayoutCurvesFromSamePanel: the curve picked first is where the layout
        /// starts, whatever the direction (the user picks them in the direction's order).
        /// </summary>
        public static bool SelectTwoLayoutCurvesFromSamePanelForLayoutByDirection(UIDocument uiDoc, LayoutCurvePersistanceSchema schema, ref LayoutCurve first, ref LayoutCurve second, SplitDirection direction)
        {
            return GetOrSelectTwoLayoutCurvesFromSamePanel(uiDoc, schema, ref first, ref second);
        }
    }
}
