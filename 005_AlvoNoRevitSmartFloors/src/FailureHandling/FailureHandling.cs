/*
 * Supplies a Revit failure preprocessor that lets every failure through unchanged; the stored UI
 * application and ignoreError flag are not read here.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace AlvoNo.Revit.SmartFloors.FailureHandling
{
    public class FailureHandling : IFailuresPreprocessor
    {
        public bool ignoreError = false;
        public UIApplication _uiApp;
        public FailureHandling() { }
        public FailureHandling(UIApplication uiApp)
        {
            _uiApp = null;
            _uiApp = uiApp;
        }

        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            // Continue leaves warnings and errors to Revit's default handling.
            return FailureProcessingResult.Continue;
        }


    }
}
