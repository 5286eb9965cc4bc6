/*
 * Picks the configuration manager view model behind the smart-details tree window from a global
 * tool-type setting read at call time. Callers get the shared IConfigManagerVM interface either
 * way.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using AlvoNo.Repository.Configuration;
using AlvoNo.Common.Excecutors.Implementations;
using AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.VM;
using AlvoNo.CommonControls.UI.TreeConfiguration;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.Controllers;

public static class DetailsConfigManagerFactory
{
    public static IConfigManagerVM<DetailsConfigurationTreeWindowVM>
     Create(SmartDetailsConfigurationType configType, UIApplication uiApp, TreeConfigMainWindow window,
        Document doc, bool isUpdate, List<SmartDetailHost> selectedElements,
        SmartDetailsConfiguration externalConfigFromElement = null, bool isOneUpdate = false, bool canBeModless = true,
        ActionExecutor actionExecutor = null)
    {
        // The choice rests on global state, not on any argument, and this path drops doc and
        // actionExecutor.
        if (SmartDetailsGlobalSettings.SmartDetailsToolType.IsMepHanges())
        {
            return new MepConfigurationsManager(configType, uiApp, window, isUpdate, selectedElements,
                externalConfigFromElement, isOneUpdate, canBeModless);
        }

        // Fallback for every other tool type and the only path that passes doc and actionExecutor,
        // which may be null.
        return new ConfigManagerSettings(configType, uiApp, window, doc, isUpdate, selectedElements,
            externalConfigFromElement, isOneUpdate, canBeModless, actionExecutor);
    }
}
