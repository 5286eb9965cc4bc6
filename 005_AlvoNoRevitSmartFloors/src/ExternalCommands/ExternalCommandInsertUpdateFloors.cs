/*
 * Runs a dialog loop in which the user sets up smart floors through InsertSmartFloorsForm, all
 * inside one Revit transaction that is opened before the form first appears. When the form closes
 * with Yes, control returns to the model so the user can pick a support element. The form's
 * ExitCode names the slot the pick fills (base support, end support, layout start, layout end), or
 * asks for a free view adjustment. Each accepted pick is stored on the form, followed by
 * WriteValues(false), and the same form is shown again. Only an OK result commits; the other exits
 * roll back, and family documents are refused.
 */
using System.Windows.Forms;
using Ac.Mui;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Revit.SmartFloors.FailureHandling;
using AlvoNo.Revit.SmartFloors.Forms;
using AlvoNo.Revit.SmartFloors.Functions;
using AlvoNo.Utilities.Extensions;
using AlvoNo.ProgressBar;
using AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.Utilities.SerializationUtils;
using AlvoNo.Utilities;

namespace AlvoNo.Revit.SmartFloors.ExternalCommands
{
    /// <summary>
    /// Holds only static entry points; no state lives on the class between calls.
    /// </summary>
    public class ExternalCommandInsertUpdateFloors
    {
        /// <summary>
        /// Returns Succeeded for OK, Abort, any other dialog result, an empty ExitCode and a
        /// cancelled pick alike. It returns Cancelled only when the document check fails or an
        /// exception escapes the outer try; message and elements are not read.
        /// </summary>
        public static Result InserUpdateFloorsExecute(UIApplication uiApp, ref string message, ElementSet elements)
        {
            // Requires an open project document; with no active document or a family document the
            // else branch shows messageNotInFamilyDocument and returns Cancelled without creating
            // a transaction.
            if (uiApp != null && uiApp != null && uiApp.ActiveUIDocument != null && uiApp.ActiveUIDocument.Document != null && !uiApp.ActiveUIDocument.Document.IsFamilyDocument)
            {
                var t = new Transaction(uiApp.ActiveUIDocument.Document);

                var failureHandlingOptions = t.GetFailureHandlingOptions();

                // Failures posted while this transaction is processed go through the add-in's
                // FailureHandling preprocessor, which is built around the same uiApp.
                failureHandlingOptions.SetFailuresPreprocessor(new FailureHandling.FailureHandling(uiApp));

                // Failures are discarded when the transaction rolls back, so the many rollback
                // exits below do not leave failure messages pending.
                failureHandlingOptions.SetClearAfterRollback(true);

                t.SetFailureHandlingOptions(failureHandlingOptions);
                
                // A newly constructed transaction reports Uninitialized, so it is started here,
                // and the whole dialog session runs inside it until a later branch commits or
                // rolls it back.
                if (t.GetStatus() == TransactionStatus.Uninitialized)
                {
                    t.Start(ConfigAppDomain.GetComponentDisplayName());
                }

                try
                {
                    // One form instance serves every pass of the loop, so supports chosen in
                    // earlier passes stay in its fields when it is shown again.
                    var esform = new InsertSmartFloorsForm(uiApp);

                    var doc = uiApp.ActiveUIDocument.Document;
                    // All picks below go through the Selection of this UIDocument wrapper on the
                    // active document.
                    var uidoc = new UIDocument(doc);
                    var picker = uidoc.Selection;

                    Reference reference = null;
                    // Each pass shows the form modally, then branches on DialogResult. Yes leads
                    // to a pick and another pass; OK commits; Abort and anything else roll back;
                    // and a Yes with an unrecognised ExitCode leaves the loop.
                    while (true)
                    {
                        esform.ShowDialog();
                        // Yes means the form closed to hand control to the model view; ExitCode
                        // tells which branch below handles the pick.
                        if (esform.DialogResult == DialogResult.Yes)
                        {
                            if (esform.ExitCode == "BaseSupport")
                            {
                                // The current selection is cleared before the user is asked to
                                // pick.
                                SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);

                                try
                                {
                                    // Picks repeat until a support is stored or rejected by the
                                    // framing test (break), or until the pick throws, for example
                                    // when the user cancels it. A missing location line or an
                                    // unsupported category only shows a message and asks again.
                                    while (true)
                                    {
                                        reference = picker.PickObject(ObjectType.Element);
                                        if (reference == null) { break; }
                                        Element element = doc.GetElement(reference);
                                        if (element == null) { break; }
                                        if (element != null)
                                        {
                                            Element elm = element;
                                            Line loc_line = null;
                                            // GetLocationLineForSupport fills loc_line through
                                            // ref; if it stays null the element has no usable
                                            // line, so it is refused and the user picks again.
                                            LayoutDistributionCalculations.GetLocationLineForSupport(elm, ref loc_line);
                                            if (loc_line == null)
                                            {
                                                MessageBox.Show(Localization.GetString(@"messageLocationLineNoRetireved"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information); ;
                                            }
                                            else
                                            {
                                                // In this branch a pick that fails
                                                // CheckSelectedElementForDublicate does nothing and
                                                // the loop simply asks for another pick.
                                                if (esform.CheckSelectedElementForDublicate(elm))
                                                {
                                                    // Category id -2001320 is tested before the
                                                    // wall/column test, so such a member is accepted
                                                    // only with Concrete, PrecastConcrete or Steel
                                                    // material. Any other material shows
                                                    // messageBeamInfo, and the break below then ends the
                                                    // pick with no support stored.
                                                    if (elm.Category.Id.IntOrLong() == -2001320)//structural framing
                                                    {
                                                        FamilyInstance fi = elm as FamilyInstance;
                                                        if (fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.Concrete || fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.PrecastConcrete || fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.Steel)
                                                        {
                                                            // The picked element becomes the base support; in
                                                            // update mode _changedSupport is also raised, then
                                                            // WriteValues(false) is called before the form is
                                                            // shown again.
                                                            esform._baseSupport = (Element)elm;
                                                            if (esform._update == true)
                                                            {
                                                                esform._changedSupport = true;
                                                            }
                                                            esform.WriteValues(false);
                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(Localization.GetString(@"messageBeamInfo"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                        }
                                                        break;
                                                    }
                                                    else if (elm is Wall || elm.Category.Id.IntOrLong() == -2000530 || elm.Category.Id.IntOrLong() == -2000220 || elm.Category.Id.IntOrLong() == -2001320)// structural columns or structural framing as columns
                                                    {
                                                        esform._baseSupport = (Element)elm;
                                                        if (esform._update == true)
                                                        {
                                                            esform._changedSupport = true;
                                                        }
                                                        esform.WriteValues(false);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        // Any other element is refused with
                                                        // messageSupportInfo and the loop asks for another
                                                        // pick.
                                                        MessageBox.Show(Localization.GetString(@"messageSupportInfo"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                    }

                                                }
                                            }

                                        }
                                    }
                                    // Clearing ExitCode after a finished pick means that if the
                                    // next Yes close sets no new code, the final else branch ends
                                    // the session.
                                    esform.ExitCode = @"";
                                }
                                catch
                                {
                                    // Any exception in the pick loop, including a cancelled pick,
                                    // rolls back the whole transaction, not just the pick. The
                                    // goto then makes the command return Succeeded with all work
                                    // discarded.
                                    if (t.GetStatus() == TransactionStatus.Started)
                                    {
                                        t.RollBack();
                                    }
                                    goto rollback;
                                }
                            }
                            else if (esform.ExitCode == "EndSupport")
                            {
                                // Same pick flow as the base-support branch, but the element is
                                // stored as _endSupport.
                                SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);

                                try
                                {
                                    while (true)
                                    {
                                        reference = picker.PickObject(ObjectType.Element);
                                        if (reference == null) { break; }
                                        Element element = doc.GetElement(reference);
                                        // Unlike the other pick branches, a null element here does
                                        // not end the loop; the user is simply asked to pick
                                        // again.
                                        if (element != null)
                                        {
                                            if (element != null)
                                            {
                                                Element elm = element;
                                                Line loc_line = null;
                                                LayoutDistributionCalculations.GetLocationLineForSupport(elm, ref loc_line);
                                                if (loc_line == null)
                                                {
                                                    MessageBox.Show(Localization.GetString(@"messageLocationLineNoRetireved"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information); ;
                                                }
                                                else
                                                {
                                                    // Here a pick that fails
                                                    // CheckSelectedElementForDublicate ends the pick
                                                    // loop (the else below) with _endSupport unchanged,
                                                    // whereas the base-support branch asks again.
                                                    if (esform.CheckSelectedElementForDublicate(elm))
                                                    {
                                                        if (elm.Category.Id.IntOrLong() == -2001320)//structural framing
                                                        {
                                                            FamilyInstance fi = elm as FamilyInstance;
                                                            if (fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.Concrete || fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.PrecastConcrete || fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.Steel)
                                                            {
                                                                // Accepted framing of an allowed material becomes
                                                                // the end support, with the same update flag and
                                                                // WriteValues(false) call as for the base support.
                                                                esform._endSupport = (Element)elm;
                                                                if (esform._update == true)
                                                                {
                                                                    esform._changedSupport = true;
                                                                }
                                                                esform.WriteValues(false);
                                                            }
                                                            else
                                                            {
                                                                MessageBox.Show(Localization.GetString(@"messageBeamInfo"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                            }
                                                            break;
                                                        }
                                                        else if (elm is Wall || elm.Category.Id.IntOrLong() == -2000530 || elm.Category.Id.IntOrLong() == -2000220 || elm.Category.Id.IntOrLong() == -2001320)// structural columns or structural framing as columns
                                                        {
                                                            // A wall or one of the listed categories is stored
                                                            // as _endSupport without a material check, then the
                                                            // loop ends.
                                                            esform._endSupport = (Element)elm;
                                                            if (esform._update == true)
                                                            {
                                                                esform._changedSupport = true;
                                                            }
                                                            esform.WriteValues(false);
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(Localization.GetString(@"messageSupportInfo"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                        }

                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    esform.ExitCode = @"";
                                }
                                catch
                                {
                                    // As in the base-support branch, a failed or cancelled pick
                                    // rolls back everything and leaves through the rollback label.
                                    if (t.GetStatus() == TransactionStatus.Started)
                                    {
                                        t.RollBack();
                                    }
                                    goto rollback;
                                }
                            }
                            else if (esform.ExitCode == "BaseDirection")
                            {
                                // Same pick flow again, but the accepted element is stored as
                                // _layoutBeginingSupport.
                                SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);

                                try
                                {
                                    while (true)
                                    {
                                        reference = picker.PickObject(ObjectType.Element);
                                        if (reference == null) { break; }
                                        Element element = doc.GetElement(reference);
                                        if (element == null) { break; }
                                        if (element != null)
                                        {
                                            Element elm = element;
                                            Line loc_line = null;
                                            LayoutDistributionCalculations.GetLocationLineForSupport(elm, ref loc_line);
                                            if (loc_line == null)
                                            {
                                                MessageBox.Show(Localization.GetString(@"messageLocationLineNoRetireved"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            }
                                            else
                                            {
                                                // A pick that fails CheckSelectedElementForDublicate
                                                // is ignored and the user is asked again.
                                                if (esform.CheckSelectedElementForDublicate(elm))
                                                {
                                                    if (elm.Category.Id.IntOrLong() == -2001320)//structural framing
                                                    {
                                                        FamilyInstance fi = elm as FamilyInstance;
                                                        if (fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.Concrete || fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.PrecastConcrete || fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.Steel)
                                                        {
                                                            // Framing with concrete, precast or steel material
                                                            // sets the layout start support; other materials end
                                                            // the pick without storing anything.
                                                            esform._layoutBeginingSupport = (Element)elm;
                                                            if (esform._update == true)
                                                            {
                                                                esform._changedSupport = true;
                                                            }
                                                            esform.WriteValues(false);
                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(Localization.GetString(@"messageBeamInfo"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                        }
                                                        break;
                                                    }
                                                    else if (elm is Wall || elm.Category.Id.IntOrLong() == -2000530 || elm.Category.Id.IntOrLong() == -2000220 || elm.Category.Id.IntOrLong() == -2001320)// structural columns or structural framing as columns
                                                    {
                                                        // Walls and the listed categories set
                                                        // _layoutBeginingSupport directly.
                                                        esform._layoutBeginingSupport = (Element)elm;
                                                        if (esform._update == true)
                                                        {
                                                            esform._changedSupport = true;
                                                        }
                                                        esform.WriteValues(false);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        MessageBox.Show(Localization.GetString(@"messageSupportInfo"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                    }

                                                }
                                            }
                                        }
                                    }
                                    esform.ExitCode = @"";
                                }
                                catch
                                {
                                    // A failed or cancelled pick rolls back the session and
                                    // returns Succeeded through the rollback label.
                                    if (t.GetStatus() == TransactionStatus.Started)
                                    {
                                        t.RollBack();
                                    }
                                    goto rollback;
                                }
                            }
                            else if (esform.ExitCode == "EndPoint")
                            {
                                // Same pick flow, storing the accepted element as
                                // _layoutEndSupport.
                                SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                                try
                                {
                                    while (true)
                                    {
                                        reference = picker.PickObject(ObjectType.Element);
                                        if (reference == null) { break; }
                                        Element element = doc.GetElement(reference);
                                        if (element == null) { break; }
                                        if (element != null)
                                        {
                                            Element elm = element;
                                            Line loc_line = null;
                                            LayoutDistributionCalculations.GetLocationLineForSupport(elm, ref loc_line);
                                            if (loc_line == null)
                                            {
                                                MessageBox.Show(Localization.GetString(@"messageLocationLineNoRetireved"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            }
                                            else
                                            {
                                                // A pick that fails CheckSelectedElementForDublicate
                                                // is ignored and picking continues.
                                                if (esform.CheckSelectedElementForDublicate(elm))
                                                {
                                                    if (elm.Category.Id.IntOrLong() == -2001320)//structural framing
                                                    {
                                                        FamilyInstance fi = elm as FamilyInstance;
                                                        if (fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.Concrete || fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.PrecastConcrete || fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.Steel)
                                                        {
                                                            // Framing of an allowed material sets the layout end
                                                            // support; others show messageBeamInfo and end the
                                                            // pick unset.
                                                            esform._layoutEndSupport = (Element)elm;
                                                            if (esform._update == true)
                                                            {
                                                                esform._changedSupport = true;
                                                            }
                                                            esform.WriteValues(false);
                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(Localization.GetString(@"messageBeamInfo"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                        }
                                                        break;
                                                    }
                                                    else if (elm is Wall || elm.Category.Id.IntOrLong() == -2000530 || elm.Category.Id.IntOrLong() == -2000220 || elm.Category.Id.IntOrLong() == -2001320)
                                                    // structural columns or structural framing as columns
                                                    {
                                                        // Walls and the listed categories set
                                                        // _layoutEndSupport, mark the change in update mode
                                                        // and refresh through WriteValues(false).
                                                        esform._layoutEndSupport = (Element)elm;
                                                        if (esform._update == true) { esform._changedSupport = true; }
                                                        esform.WriteValues(false);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        MessageBox.Show(Localization.GetString(@"messageSupportInfo"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                    }

                                                }
                                            }
                                        }
                                    }
                                    esform.ExitCode = @"";
                                }
                                catch
                                {
                                    // A failed or cancelled pick rolls back the session and
                                    // returns Succeeded through the rollback label.
                                    if (t.GetStatus()== TransactionStatus.Started)
                                    {
                                        t.RollBack();
                                    }
                                    goto rollback;
                                }
                            }
                            else if (esform.ExitCode == "AdjustView")
                            {
                                // The picks here are discarded and the loop never ends by itself,
                                // so the user can move around the view until the pick throws, for
                                // example on cancel. Unlike the other branches, that exception
                                // does not roll back.
                                try
                                {
                                    while (true)
                                    {
                                        reference = picker.PickObject(ObjectType.Element);
                                    }
                                }
                                catch
                                {
                                    // After the view is adjusted, the form's _groupElements are
                                    // selected again and the main loop shows the form once more.
                                    esform._viewAdjusted = true;
                                    SelectionUtils.SelectElements(uiApp.ActiveUIDocument, esform._groupElements,true);
                                }

                            }
                            else
                            {
                                // A Yes close whose ExitCode matches no branch, including the
                                // empty code left after a pick, leaves the main loop for the
                                // rollback label.
                                break;
                            }
                        }
                        else if (esform.DialogResult == DialogResult.OK)
                        {

                            // OK is the only path that commits; if the transaction is not in the
                            // Started state, the break leads to the rollback label instead.
                            if (t.GetStatus() == TransactionStatus.Started)
                            {
                                t.Commit();
                                return Result.Succeeded;
                            }
                            break;

                        }
                        else if (esform.DialogResult == DialogResult.Abort)
                        {
                            // Abort rolls back everything done in the session and still reports
                            // Succeeded.
                            var tr = t.GetStatus();
                            t.RollBack();
                            return Result.Succeeded;
                        }
                        else
                        {
                            // Any other dialog result, such as closing the form, is treated like
                            // Abort.
                            var tr = t.GetStatus();
                            t.RollBack();
                            return Result.Succeeded;
                        }
                    }
                // Reached by goto from a failed pick or by breaking out of the loop; it rolls back
                // a started transaction and reports Succeeded.
                rollback:
                    if (t.GetStatus() == TransactionStatus.Started)
                        t.RollBack();
                    return Result.Succeeded;

                }
                catch
                {
                    // Unhandled errors roll back while the transaction is Started, Proceed or
                    // Pending. A visible progress bar is hidden, and Cancelled is returned without
                    // a message to the user.
                    if (t.GetStatus() == TransactionStatus.Started || t.GetStatus() == TransactionStatus.Proceed || t.GetStatus() == TransactionStatus.Pending)
                    {
                        t.RollBack();
                    }

                    if (Progress.IsShown)
                    {
                        Progress.Hide();
                    }
                    return Result.Cancelled;

                }
            }
            else
            {
                MessageBox.Show(Localization.GetString(@"messageNotInFamilyDocument"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Result.Cancelled;
            }
        }
        /// <summary>
        /// Shows the form once with no transaction opened here, no pick loop, and no use of the
        /// dialog result or ExitCode; it always returns Succeeded.
        /// </summary>
        public static Result EditSmartExecute(UIApplication uiApp, ref string message, ElementSet elements)
        {
            var esform = new InsertSmartFloorsForm(uiApp);
            var doc = uiApp.ActiveUIDocument.Document;
            var uidoc = new UIDocument(doc);

            esform.ShowDialog();

            return Result.Succeeded;
        }
    }
}
