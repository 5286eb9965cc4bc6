using AlvoNo.Licensing;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlvoNo.FloorPanelLayout.Core
{
    /// <summary>
    /// The engine every command of this add-in runs through: the licence gate, then the session
    /// set-up, then the worker of the command's action.
    /// </summary>
    public class Core
    {
        public Result Result = Result.Failed;
        public UIApplication uiApp = null;
        public string message = null;
        public ElementSet elements = null;

        public string action = null;
        public string actionParam = null;
        public string TransactionName;

        public void Start()
        {
            // The licence-protected launcher decides whether StartProtected runs at all.
            Licenses.LaunchProtectedTool(StartProtected);
        }

        public void StartProtected()
        {
            Ac.Mui.Utils.Culture.ResetCurrentCultureToOriginal();
            Ac.Mui.Localization.Language = ConfigAppDomain.GetDesiredLanguage("en");
            Ac.Mui.Utils.Culture.SetEnglishDecimalNumberFormat();

            ConfigAppDomain.InitAppDomain(Ac.Mui.Localization.Language, Properties.Resources.ApplicationData_ProductF18, Properties.Resources.ApplicationData_SubProductF18, Commands.EHelpWeb.GetHelpURL(), CurrentComponent.Component.DisplayName);
            ConfigAppDomain.SetComponentName(CurrentComponent.Component.Definition.Name);

            // An action that matches no case reports failure to the host.
            this.Result = Result.Failed;
            if (AlvoNo.Revit.Extentions.Utilities.GlobalErrorHandler.HaveGlobalErrors())
                return;

            switch (this.action)
            {
            }
        }
    }
}
