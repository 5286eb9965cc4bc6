using System.Collections.Generic;
using AlvoNo.Common.Excecutors.Implementations;
using AlvoNo.CommonControls.UI.TreeConfiguration;
using AlvoNo.Repository.Configuration;
using AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.VM;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.Controllers;

/// <summary>
/// Settings manager of the framing detailing tools.
/// </summary>
public class ConfigManagerSettings : IConfigManagerVM<DetailsConfigurationTreeWindowVM>
{
    public ConfigManagerSettings(SmartDetailsConfigurationType configType, UIApplication uiApp, TreeConfigMainWindow window, Document doc,
        bool isUpdate, List<SmartDetailHost> selectedElements, SmartDetailsConfiguration externalConfigFromElement, bool isOneUpdate,
        bool canBeModless, ActionExecutor actionExecutor)
    {
    }
}
