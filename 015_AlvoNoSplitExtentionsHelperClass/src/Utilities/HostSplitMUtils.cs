using System;
using System.Collections.Generic;
using System.Linq;
using Ac.Mui;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.SplitExtentions.Models;
using AlvoNo.SplitExtentions.Persistance.Schemas;
using AlvoNo.SplitExtentions.Selection.SelectionFilters;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace AlvoNo.SplitExtentions.Utilities
{
    public static class HostSplitMUtils
    {
        /// <summary>
        /// The layout models of the selected floors, else of the floors the user picks (until Esc);
        /// each floor first goes through the preprocessor, when one is given.
        /// </summary>
        public static List<HostSplitM> GetOrPromptToSelectFloor(DocumentContainer docH, HostInfoPersistanceSchema infoSchema, LayoutCurvePersistanceSchema curveSchema, LayerType layerType, Action<UIDocument, HostObject> initialHostPreprocessor = null)
        {
            var filter = new FloorFaceSelectionFilter(docH.AllDocuments, layerType);
            var floors = SelectionUtils.GetSelectedElementsOrPrompt(docH.UiDoc, filter, Localization.GetString("messageSelectFloor", "Please select floor"))
                .OfType<Floor>().ToList();
            var models = new List<HostSplitM>();
            foreach (var floor in floors)
            {
                initialHostPreprocessor?.Invoke(docH.UiDoc, floor);
                var model = HostSplitM.Create(docH, floor, null, infoSchema, curveSchema, Transform.Identity, layerType);
                if (model != null)
                {
                    models.Add(model);
                }
            }
            return models;
        }

        /// <summary>
        /// The layout model of the one selected element of the category, else of the one the user picks.
        /// </summary>
        public static List<HostSplitM> GetMainHostOrPromptToSelectIncludindLinked(DocumentContainer docH, HostInfoPersistanceSchema infoSchema, LayoutCurvePersistanceSchema curveSchema, LayerType layerType, BuiltInCategory category, string prompt)
        {
            var host = docH.Doc.GetElementFromSelectionOrPrompt(new CategorySelectionFilter(category), prompt) as Floor;
            var model = HostSplitM.Create(docH, host, null, infoSchema, curveSchema, Transform.Identity, layerType);
            return model == null ? new List<HostSplitM>() : new List<HostSplitM> { model };
        }
    }
}
