using System.Collections.Generic;
using AlvoNo.CommonControls.UI.TreeConfiguration;
using AlvoNo.Repository.Configuration;
using AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.VM;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.Controllers;

/// <summary>
/// Settings manager of the MEP hanger tools.
/// </summary>
public class MepConfigurationsManager : IConfigManagerVM<DetailsConfigurationTreeWindowVM>
{
    public MepConfigurationsManager(SmartDetailsConfigurationType configType, UIApplication uiApp, TreeConfigMainWindow window, bool isUpdate,
        List<SmartDetailHost> selectedElements, SmartDetailsConfiguration externalConfigFromElement, bool isOneUpdate, bool canBeModless)
    {
    }
}
