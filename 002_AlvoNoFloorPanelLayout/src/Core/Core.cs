using AlvoNo.ElementExtentions;
using AlvoNo.FloorPanelLayout.Split.SupportSplit;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Enums;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;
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

            // Every job runs in one transaction named after the command: it is committed when the
            // job succeeds and rolled back otherwise (cancelled picks, failures, exceptions).
            var docH = new DocumentContainer(uiApp, false, true);
            docH.StartTransaction(string.IsNullOrEmpty(TransactionName) ? action : TransactionName);
            try
            {
                switch (this.action)
                {
                    case "cAddOneFloorSupport":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).AddOne(SupportType.Boundary));
                        break;
                    case "cAddTwoFloorSupports":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).Add(CreationMethod.AddTwo, SupportType.Boundary));
                        break;
                    case "cAddFloorSupports":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).Add(CreationMethod.AddMany, SupportType.Boundary));
                        break;
                    case "cAddInnerFloorSupport":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).AddInnerSupports());
                        break;
                    case "cAddInnerJoinedFloorSupports":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).AddTwoJoinedInnerSupport());
                        break;
                    case "cUpdateFloorSupports":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).Update());
                        break;
                    case "cShowSelectedFloorSupports":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).ShowSelected());
                        break;
                    case "cDeleteSelectedFloorSupports":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).DeleteSelected());
                        break;
                    case "cDeleteAllFloorSupports":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).DeleteAll());
                        break;
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                this.Result = Result.Cancelled;
            }
            catch (System.Exception e)
            {
                message = e.Message;
                this.Result = Result.Failed;
            }
            finally
            {
                if (this.Result == Result.Succeeded)
                    docH.CommitTransaction(false, false);
                else
                    docH.RollBackTransaction();
            }
        }

        // A worker reports true when it changed the model and false when the user cancelled.
        private static Result ToResult(bool done) => done ? Result.Succeeded : Result.Cancelled;
    }
}
