/*
 * Runs an interactive command that splits existing smart floors along one chosen cutting element,
 * all inside a single Revit transaction. It first checks that the document holds stored smart
 * floors. It then takes floors from the current selection, or asks the user to pick one, and asks
 * for a single wall, structural framing, grid or element of one other listed category. Each chosen
 * floor whose stored SmartFloor XML deserializes and is not yet marked as cut goes to
 * CutFloorClass, together with a void-space list shared by reference across all floors. A cancel
 * in a dialog, a user-terminated progress bar or an error rolls back; otherwise the transaction is
 * committed only if it is still started.
 */
using AlvoNo.ElementUtils;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Revit.SmartFloors.Forms;
using AlvoNo.Revit.SmartFloors.FailureHandling;
using AlvoNo.Revit.SmartFloors.Functions;
using AlvoNo.ProgressBar;
using AlvoNo.Utilities.SerializationUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlvoNo.Utilities.Extensions;
using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.Revit.SmartFloors.ExternalCommands
{
    /// <summary>
    /// Holds the command as one static method, so it keeps no state between runs.
    /// </summary>
    public class ExternalCommandCutFloor
    {
        /// <summary>
        /// Returns Result.Cancelled on every cancel, error or no-smart-floor path. Result.Succeeded
        /// is also returned when a pick is aborted by an exception, because that path rolls back
        /// first and the later commit check then skips committing.
        /// </summary>
        public static Result CurFloorExecute(UIApplication uiApp, ref string message, ElementSet elements)
        {
            // Every change made during the command, including the cuts done by CutFloorClass,
            // happens in this one transaction. Each exit path below therefore either commits or
            // rolls it back, always after checking that it is still Started.
            Transaction ts = new Transaction(uiApp.ActiveUIDocument.Document);
            FailureHandlingOptions failOpt = ts.GetFailureHandlingOptions();
            failOpt.SetFailuresPreprocessor(new FailureHandling.FailureHandling(uiApp));
            // Failures posted during the transaction are cleared after a rollback, so a cancelled
            // run leaves no pending failure messages behind.
            failOpt.SetClearAfterRollback(true);
            ts.SetFailureHandlingOptions(failOpt);
            // A freshly constructed transaction is Uninitialized, so in practice this starts it,
            // named with the component display name.
            if (ts.GetStatus() == TransactionStatus.Uninitialized)
            {
                ts.Start(ConfigAppDomain.GetComponentDisplayName());
            }
            try
            {
                // When this list is null or empty, control skips the whole picking and cutting
                // block and falls through to the no-smart-floors message and rollback at the end
                // of the try.
                List<SmartFloor> existSF = GeneralSmartFloorFuctions.GetExistingSmartFloors(uiApp.ActiveUIDocument.Document);
                if (existSF != null && existSF.Count > 0)
                {
                    Document doc = uiApp.ActiveUIDocument.Document;
                    UIDocument uIDoc = new UIDocument(doc);
                    List<Element> selected = SelectionUtils.GetSelectionElements(uiApp.ActiveUIDocument);

                    // Despite its name, exitLoop set to true means the floor-picking loop below
                    // must run. It is set when nothing is preselected or when no preselected
                    // element is a Floor.
                    bool exitLoop = false;
                    List<Floor> selFloor = new List<Floor>();
                    Element beam = null;
                    Reference r = null;

                    // Only elements that are Floor instances are kept from the preselection, so
                    // mixed selections still work as long as one floor is among them.
                    if (selected.Count > 0)
                    {
                        foreach (Element e in selected)
                        {
                            if (e is Floor)
                            {
                                selFloor.Add(e as Floor);
                            }
                        }
                    }
                    else
                    {
                        exitLoop = true;
                    }
                    if (selFloor.Count == 0)
                    {
                        exitLoop = true;
                    }
                    // Repeats until a floor is picked or the user cancels. When floors were
                    // already preselected, exitLoop is false and this loop is skipped entirely.
                    while (exitLoop)
                    {
                        if (MessageBox.Show(Ac.Mui.Localization.GetString("messageSelectFloorPanel"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                        {
                            if (ts.GetStatus() == TransactionStatus.Started)
                            {
                                ts.RollBack();
                            }
                            return Result.Cancelled;
                        }
                        // The selection is cleared before each pick so the prompt starts from an
                        // empty selection.
                        SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                        try
                        {
                            // PickObject throws when the user aborts the pick, for example with
                            // Esc. That lands in the catch below, which rolls back and leaves
                            // exitLoop true.
                            r = uiApp.ActiveUIDocument.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element);
                            if (r != null)
                            {
                                Element el = doc.GetElement(r);
                                if (el != null && el is Element sel)
                                {
                                    // The category id is compared numerically through IntOrLong
                                    // against the built-in floors category.
                                    if (sel.Category.Id.IntOrLong() == (int)BuiltInCategory.OST_Floors)
                                    {
                                        selFloor.Add(sel as Floor);
                                        exitLoop = false;
                                    }
                                    else
                                    {
                                        if (MessageBox.Show(Ac.Mui.Localization.GetString("messageSelectOnlyFloors"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                                        {
                                            if (ts.GetStatus() == TransactionStatus.Started)
                                            {
                                                ts.RollBack();
                                            }
                                            return Result.Cancelled;
                                        }
                                        // After the user accepts the warning, the loop keeps
                                        // exitLoop true and prompts for a floor again.
                                        exitLoop = true;
                                        continue;
                                    }
                                }
                            }
                            // Reached after a floor was added, or when the pick or its element
                            // resolved to null; in the null case exitLoop stays true, so no cut
                            // follows.
                            break;
                        }
                        catch
                        {
                            if (ts.GetStatus() == TransactionStatus.Started)
                            {
                                ts.RollBack();
                            }
                            break;
                        }
                    }

                    // Cutting proceeds only when at least one floor exists and the picking loop
                    // ended with a floor. Otherwise the else branch commits only if still started
                    // and returns Succeeded.
                    if (selFloor != null && selFloor.Count > 0 && !exitLoop)
                    {
                        SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                        if (MessageBox.Show(Ac.Mui.Localization.GetString("messageCutInfo"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                        {
                            if (ts.GetStatus() == TransactionStatus.Started)
                            {
                                ts.RollBack();
                            }
                            return Result.Cancelled;
                        }
                        try
                        {
                            // finished marks that the picking loop below ended normally rather
                            // than through the user cancelling the retry message.
                            bool finished = false;
                            while (true)
                            {
                                // The user keeps picking until one element qualifies as a cutting
                                // element, or until a null pick or null element ends the loop with
                                // beam still null.
                                r = uiApp.ActiveUIDocument.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element);
                                if (r == null)
                                {
                                    finished = true;
                                    break;
                                }
                                Element el = doc.GetElement(r);
                                if (el == null || !(el is Element sel))
                                {
                                    finished = true;
                                    break;
                                }
                                // Structural framing is accepted here only for concrete, steel or
                                // Other material. Any other material shows a warning whose OK
                                // retries the pick and whose Cancel rolls back.
                                if (sel.Category.Id.IntOrLong() == (int)BuiltInCategory.OST_StructuralFraming)
                                {
                                    FamilyInstance fi = sel as FamilyInstance;
                                    if (fi.StructuralMaterialType == StructuralMaterialType.Concrete || fi.StructuralMaterialType == StructuralMaterialType.Other ||
                                       fi.StructuralMaterialType == StructuralMaterialType.Steel)
                                    {
                                        beam = sel;
                                        finished = true;
                                        break;
                                    }
                                    else
                                    {
                                        if (MessageBox.Show(Ac.Mui.Localization.GetString("messageBeamInfo"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            if (ts.GetStatus() == TransactionStatus.Started)
                                            {
                                                ts.RollBack();
                                            }
                                            return Result.Cancelled;
                                        }
                                    }
                                }
                                else if (sel is Wall || sel.Category.Id.IntOrLong() == -2000530 ||
                                        sel.Category.Id.IntOrLong() == (int)BuiltInCategory.OST_Grids ||
                                        sel.Category.Id.IntOrLong() == (int)BuiltInCategory.OST_StructuralFraming)
                                {
                                    beam = sel;
                                    finished = true;
                                    break;
                                }
                                else
                                {
                                    // An unsupported element re-shows the cut instructions. OK
                                    // retries the pick; Cancel breaks with finished false, which
                                    // rolls back below.
                                    if (MessageBox.Show(Ac.Mui.Localization.GetString("messageCutInfo"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (!finished)
                            {
                                if (ts.GetStatus() == TransactionStatus.Started)
                                {
                                    ts.RollBack();
                                }
                                return Result.Cancelled;
                            }
                        }
                        catch
                        {
                            if (ts.GetStatus() == TransactionStatus.Started)
                            {
                                ts.RollBack();
                            }
                        }

                        // Both a floor and a cutting element are needed before any cut is
                        // attempted.
                        if (selFloor.Count > 0 && beam != null)
                        {
                            // cut counts the floors attempted and cutOK counts those CutFloorClass
                            // reports as cut. For example, four selected floors with one already
                            // marked cut, and two successful cuts, give cut = 3 and cutOK = 2.
                            int cut = 0;
                            int cutOK = 0;
                            // The void-space instances are read once and passed by ref to each
                            // CutFloorClass, so every floor sees the list as left by the previous
                            // cut.
                            List<FamilyInstance> lstVoidSpacing = VoidSpacingExtractor.GetVoidSpacesInstancec(doc);

                            // Show the Progress Bar.
                            Progress.Show(Ac.Mui.Localization.GetString("messageBoxCaptionProcessingData"), true, false);
                            Progress.SetComment(Ac.Mui.Localization.GetString("messageSplittingFloorSlabs"));

                            Progress.ShowCancelButton();
                            Progress.ProgressMargue();
                            // Without the floor schema no floor is processed; cutOK stays 0 and
                            // the no-cut message is shown.
                            Schema schemaFloor = GeneralSmartFloorFuctions.SchemaForFloors(doc);
                            if (schemaFloor != null)
                            {
                                // The schema GUID is stored globally before any CutFloorClass is
                                // constructed.
                                GlobalParameters.SchemaGuid = schemaFloor.GUID.ToString();
                                foreach (Floor floor in selFloor)
                                {
                                    // The progress bar's cancel button is checked once per floor,
                                    // before that floor is processed, so a cut already running is
                                    // not interrupted.
                                    if (Progress.WasTerminatedByUser)
                                    {
                                        if (Progress.IsShown)
                                        {
                                            Progress.Hide(true);
                                        }
                                        if (ts.GetStatus() == TransactionStatus.Started)
                                        {
                                            ts.RollBack();
                                        }
                                        return Result.Cancelled;
                                    }

                                    Entity e = floor.GetEntity(schemaFloor);
                                    // Floors without a valid entity in the schema are not smart
                                    // floors and are skipped silently.
                                    if (e.IsValid())
                                    {
                                        try
                                        {
                                            string strsf = e.Get<string>(schemaFloor.GetField("SmartFloorInformation"));
                                            SmartFloor floorObj = null;
                                            try
                                            {
                                                // XML that cannot be deserialized leaves floorObj
                                                // null, so that floor is skipped and not counted in
                                                // cut.
                                                floorObj = Serializer.DeserializeXml(strsf, typeof(SmartFloor), true) as SmartFloor;
                                            }
                                            catch
                                            {
                                                floorObj = null;
                                            }
                                            // Floors whose stored information already has cut set
                                            // are skipped, so running the command again on the
                                            // same floor does nothing to it.
                                            if (floorObj != null && !floorObj.floorGeneralInformation.cut)
                                            {
                                                cut++;
                                                CutFloorClass cfc = new CutFloorClass(uiApp, floorObj, beam, floor, ref lstVoidSpacing);
                                                // A cancel reported by CutFloorClass rolls back the
                                                // whole transaction, including cuts already made to
                                                // earlier floors in this run.
                                                if (cfc.CancelCut)
                                                {
                                                    if (ts.GetStatus() == TransactionStatus.Started)
                                                    {
                                                        ts.RollBack();
                                                    }
                                                    return Result.Cancelled;
                                                }
                                                else
                                                {
                                                    if (cfc.CutOK)
                                                    {
                                                        cutOK++;
                                                    }
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }
                            if (Progress.IsShown)
                            {
                                Progress.Hide(true);
                            }

                            // The plural message is formatted with the success count and the
                            // attempted count, for example 2 and 3 from the trace above.
                            if (cutOK > 1)
                            {
                                MessageBox.Show(String.Format(Ac.Mui.Localization.GetString("messageCutedFloors"), cutOK, cut), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else if (cutOK == 1)
                            {
                                MessageBox.Show(Ac.Mui.Localization.GetString("messageCutedFloor"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else if (cutOK == 0)
                            {
                                MessageBox.Show(Ac.Mui.Localization.GetString("messageNoCut"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        // Commits everything done in this run, unless an earlier catch has already
                        // rolled the transaction back.
                        if (ts.GetStatus() == TransactionStatus.Started)
                        {
                            ts.Commit();
                        }
                        return Result.Succeeded;
                    }
                    else
                    {
                        if (ts.GetStatus() == TransactionStatus.Started)
                        {
                            ts.Commit();
                        }
                        return Result.Succeeded;
                    }
                }
                // Reached only when no existing smart floors were found.
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
                MessageBox.Show(Ac.Mui.Localization.GetString("messageNoSmartFloors"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (ts.GetStatus() == TransactionStatus.Started)
                {
                    ts.RollBack();
                }
                return Result.Cancelled;
            }
            catch
            {
                // Any unexpected exception rolls back the transaction and hides the progress bar
                // if it is still open.
                if (ts.GetStatus() == TransactionStatus.Started)
                {
                    ts.RollBack();
                }
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
                return Result.Cancelled;
            }
        }
    }
}
