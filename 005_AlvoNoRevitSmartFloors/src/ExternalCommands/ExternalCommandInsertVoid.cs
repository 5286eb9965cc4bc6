/*
 * Lets the user choose one smart floor and then opens InsertVoidSpacingForm for it, all inside one
 * transaction started at entry. The document must already contain smart floors according to
 * GetExistingSmartFloors. Floors already selected are used as they are; otherwise the user picks
 * until an element of the accepted category carries a floor-schema entity whose
 * SmartFloorInformation string deserializes to a SmartFloor. The transaction is committed only
 * when the form returns OK and the user confirms a second message. It is also committed, with
 * nothing done, when no smart floors exist; every other path rolls back and returns Cancelled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ac.Mui;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Revit.SmartFloors.Forms;
using AlvoNo.Revit.SmartFloors.Functions;
using Autodesk.Revit.DB.Structure;
using AlvoNo.ProgressBar;
using AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.Utilities.Extensions;
using AlvoNo.Utilities.SerializationUtils;
using AlvoNo.Licensing;
using AlvoNo.Revit.SmartFloors.FailureHandling;

namespace AlvoNo.Revit.SmartFloors.ExternalCommands
{
    public class ExternalCommandInsertVoid
    {
        /// <summary>
        /// Returns Succeeded only after a confirmed insertion or when the document holds no smart
        /// floors; all other exits return Cancelled.
        /// </summary>
        public static Result InsertVoidSpaicing(UIApplication uiApp, ref string message, ElementSet elements)
        {
            
            // The transaction and its failure options are set up exactly as in the floor
            // insert/update command and started before any check.
            Transaction transaction = new Transaction(uiApp.ActiveUIDocument.Document);

            var failureHandlingOptions = transaction.GetFailureHandlingOptions();

            failureHandlingOptions.SetFailuresPreprocessor(new FailureHandling.FailureHandling(uiApp));

            failureHandlingOptions.SetClearAfterRollback(true);

            transaction.SetFailureHandlingOptions(failureHandlingOptions);
            if (transaction.GetStatus() == TransactionStatus.Uninitialized)
            {
                transaction.Start(ConfigAppDomain.GetComponentDisplayName());
            }
                try
            {
                
                var esform = new InsertVoidSpacingForm(uiApp);
                // Collects the floors handed to the form; after a pick it holds at most one floor.
                List<Autodesk.Revit.DB.Floor> sf_ref=new List<Floor>();
                var check_smart_floors = GeneralSmartFloorFuctions.GetExistingSmartFloors(uiApp.ActiveUIDocument.Document);
                // With no existing smart floors the else branch shows messageNoSmartFloors and
                // commits the still-empty transaction.
                if (check_smart_floors != null && check_smart_floors.Count > 0)
                {
                    Document doc = uiApp.ActiveUIDocument.Document;
                    var uidoc = new UIDocument(doc);
                    // Only Floor instances from the current selection are kept; unlike picked
                    // elements, these are not checked for a smart-floor entity.
                    foreach (Element item in SelectionUtils.GetSelectionElements(uiApp.ActiveUIDocument))
                    {
                        if (item is Floor)
                            sf_ref.Add(item as Floor);
                    }
                    Schema schema = GeneralSmartFloorFuctions.SchemaForFloors(doc);
                    // Picking happens only when nothing usable was preselected and the schema
                    // exists. With no schema and no preselection, the count check below shows
                    // messageSelectOnlyFloors and rolls back.
                    if (sf_ref != null && sf_ref.Count == 0 && schema != null)
                    {

                        try
                        {
                            MessageBox.Show(Localization.GetString(@"messageSelectSmartFloor"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // The loop ends at the break after an element of the accepted category
                            // whose entity is read (break) or through an exception from the pick.
                            // Deserialization failures and elements of other categories ask for
                            // another pick.
                            while (true)
                            {
                                Reference reference =uiApp.ActiveUIDocument.Selection.PickObject(ObjectType.Element);
                                
                                // A null reference neither breaks nor shows a message; the loop
                                // just picks again.
                                if (reference != null)
                                {
                                    Element element = doc.GetElement(reference);
                                    if (element == null) { break; }
                                    // Only elements of category id -2000032 are examined; anything
                                    // else shows messageSelectOnlyFloors and the user picks again.
                                    if (element != null && element.Category.Id.IntOrLong() == -2000032)
                                    {
                                        try
                                        {
                                            Autodesk.Revit.DB.ExtensibleStorage.Entity extnsble = element.GetEntity(schema);
                                            // If the entity is not valid, execution skips to the
                                            // break below, so the loop ends with sf_ref still
                                            // empty. The later count check then shows
                                            // messageSelectOnlyFloors and rolls back.
                                            if (extnsble.IsValid() == true)
                                            {
                                                try
                                                {

                                                    // The floor's smart-floor data is stored as one
                                                    // serialized string in the SmartFloorInformation
                                                    // field of the schema.
                                                    string json = extnsble.Get<string>(schema.GetField("SmartFloorInformation"));

                                                    SmartFloor sel_smt_floor = null;

                                                    try
                                                    {
                                                        
                                                            // DeserializeXml is given the field's string with
                                                            // typeof(SmartFloor) and a true flag; a throw or a
                                                            // non-SmartFloor result makes the loop ask for
                                                            // another pick.
                                                            sel_smt_floor = Serializer.DeserializeXml(json, typeof(SmartFloor), true) as SmartFloor;
                                                        
                                                    }
                                                    catch
                                                    {
                                                        continue;
                                                    }
                                                    if (sel_smt_floor != null)
                                                    {
                                                        // Clearing first means only the most recently
                                                        // accepted floor is passed on.
                                                        if (sf_ref != null)
                                                            sf_ref.Clear();
                                                        else
                                                            sf_ref = new List<Floor>();
                                                        sf_ref.Add(element as Floor);
                                                    }
                                                    else
                                                    {
                                                        continue;
                                                    }
                                                }
                                                catch
                                                {
                                                    continue;
                                                }
                                            }

                                            break;
                                        }
                                        catch
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {

                                        MessageBox.Show(Localization.GetString(@"messageSelectOnlyFloors"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }

                            }
                        }
                        catch
                        {
                            // A failed or cancelled pick rolls back while the transaction is
                            // Pending, Error or Started. A visible progress bar is hidden, and
                            // Cancelled is returned without a message.
                            if (transaction != null)
                                if (transaction.GetStatus() == TransactionStatus.Pending || transaction.GetStatus() == TransactionStatus.Error || transaction.GetStatus() == TransactionStatus.Started)
                                {
                                    transaction.RollBack();
                                }
                            if (Progress.IsShown)
                            {
                                Progress.Hide();
                            }
                            return Result.Cancelled;
                        }
                    }
                    if (sf_ref.Count > 0)
                    {

                        // SelectedFloors must be set before ShowDialog so the form opens with the
                        // chosen floor.
                        esform.SelectedFloors = sf_ref;
                        esform.ShowDialog();
                        if (esform.DialogResult == DialogResult.OK)
                        {
                            // OK on the form is not enough: the user must also confirm
                            // messageVoidSpacingInsertion before the transaction is committed.
                            if (MessageBox.Show(Localization.GetString("messageVoidSpacingInsertion"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                            {
                                transaction.Commit();

                                return Result.Succeeded;
                            }
                            else
                            {
                                // Declining the confirmation rolls back whatever the form did and
                                // returns Cancelled.
                                transaction.RollBack();
                                return Result.Cancelled;
                            }
                        }
                        else if (esform.DialogResult == DialogResult.Abort)
                        {
                            // Abort rolls back silently, while any other result first shows
                            // messageVoidSpacingInsertionCancel.
                            if (transaction.GetStatus() == TransactionStatus.Started)
                                transaction.RollBack();
                            return Result.Cancelled;
                        }
                        else
                        {

                            MessageBox.Show(Localization.GetString(@"messageVoidSpacingInsertionCancel"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                            if (transaction.GetStatus() == TransactionStatus.Started)
                                transaction.RollBack();
                            return Result.Cancelled;
                        }
                    }
                    else
                    {

                        // Reached when no floor was preselected or accepted by picking.
                        MessageBox.Show(Localization.GetString(@"messageSelectOnlyFloors"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        if (transaction.GetStatus() == TransactionStatus.Started)
                            transaction.RollBack();
                        return Result.Cancelled;
                    }
                }
                else
                {

                    MessageBox.Show(Localization.GetString(@"messageNoSmartFloors"), AlvoNo.Licensing.CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Committed even though nothing was changed, so this path returns Succeeded.
                    transaction.Commit();

                    return Result.Succeeded;
                }
            }
            catch (Exception r)
            {
                // Unlike the pick-loop catch, this one appends the exception message to
                // messageVoidSpacingInsertionFail and shows it as an error after rolling back.
                if (transaction != null)
                    if ( transaction.GetStatus() == TransactionStatus.Error || transaction.GetStatus() == TransactionStatus.Started || transaction.GetStatus() == TransactionStatus.Pending)
                    {
                        transaction.RollBack();
                    }
                if (Progress.IsShown)
                {
                    Progress.Hide();
                }
                MessageBox.Show(Localization.GetString("messageVoidSpacingInsertionFail") + r.Message, CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.Cancelled;
            }
        }
    }
}
