/*
 * Lets the user pick floors and a new supporting element, then reassigns that support on each
 * picked smart floor inside one Revit transaction. One static command method drives the flow. It
 * checks that the document holds smart floors, then takes floors from the current selection or
 * prompts for one. Next it prompts until an acceptable support is picked, reads each floor's
 * serialized smart-floor data from extensible storage and hands it to SupportChange. Declined
 * prompts and picking errors roll the transaction back; the normal path regenerates the document
 * before committing.
 */
using Ac.Mui;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Utilities;
using AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.Utilities.SerializationUtils;
using AlvoNo.Revit.SmartFloors.Functions;
using AlvoNo.ElementUtils;
using AlvoNo.ProgressBar;
using AlvoNo.Utilities.Extensions;

namespace AlvoNo.Revit.SmartFloors.ExternalCommands
{
    /// <summary>
    /// Holds only a static entry point; no instance state is kept between calls.
    /// </summary>
    public class ExternalCommandChangeSupport
    {
        /// <summary>
        /// Returns Succeeded when the flow completes or no floor ends up chosen. Returns Cancelled
        /// when the user declines a prompt, the document has no smart floors, or an exception
        /// reaches the outer catch. The message and elements arguments are not read.
        /// </summary>
        public static Result EditSmartExecute(UIApplication uiApp, ref string message, ElementSet elements)
        {
            Transaction transaction = new Transaction(uiApp.ActiveUIDocument.Document);
            // A transaction is started here, and every exit below commits or rolls back only while
            // its status is Started. A transaction already rolled back by an inner catch is
            // therefore not touched again.
            if (transaction.GetStatus() == TransactionStatus.Uninitialized)
            {
                transaction.Start(ConfigAppDomain.GetComponentDisplayName());
            }
            try
            {
                // Variables
                List<SmartFloor> sfList = GeneralSmartFloorFuctions.GetExistingSmartFloors(uiApp.ActiveUIDocument.Document);
                // A null or empty list sends control to the final else, which reports that there
                // are no smart floors and cancels.
                if (sfList != null && sfList.Count > 0)
                {
                    Document doc = uiApp.ActiveUIDocument.Document;
                    UIDocument udoc = new UIDocument(doc);

                    List<Element> selectedElements = SelectionUtils.GetSelectionElements(uiApp.ActiveUIDocument);
                    //Ask user for selection
                    bool notFloor = false;
                    List<Floor> selectedFloors = new List<Floor>();

                    Element supportElement = null;
                    // Pre-selected elements that are not Floor instances are dropped silently. If
                    // nothing usable remains, notFloor forces the interactive pick loop below.
                    if (selectedElements.Count > 0)
                    {
                        foreach (var item in selectedElements)
                        {
                            if (item is Floor)
                            {
                                selectedFloors.Add(item as Floor);
                            }
                        }
                    }
                    else
                    {
                        notFloor = true;
                    }
                    if (selectedFloors.Count == 0)
                    {
                        notFloor = true;
                    }
                    Reference reference = null;
                    // Each pass asks for confirmation and clears the selection, then picks one
                    // element. An element of the wrong category triggers a retry prompt and
                    // another pass. Cancelling either prompt rolls back and returns Cancelled.
                    while (true==notFloor)
                    {
                        
                        if (MessageBox.Show(Ac.Mui.Localization.GetString("messageSelectFloorPanel"), CurrentPackage.Package.DisplayName,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                        {
                            if (transaction.GetStatus() == TransactionStatus.Started)
                            {
                                transaction.RollBack();
                            }
                            return Result.Cancelled;
                        }
                        SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                        try
                        {
                            reference = uiApp.ActiveUIDocument.Selection.PickObject(ObjectType.Element);
                            if (reference != null)
                            {
                                Element elem = doc.GetElement(reference);
                                if (elem != null && elem != null)
                                {
                                    Element floor = elem;
                                    // Only an element whose category id equals this fixed value is
                                    // accepted as a floor; accepting it clears notFloor so the
                                    // loop exits.
                                    if (floor.Category.Id.IntOrLong() == -2000032)
                                    {
                                        selectedFloors.Add(floor as Floor);
                                        notFloor = false;
                                    }
                                    else
                                    {
                                        if (MessageBox.Show(Ac.Mui.Localization.GetString("messageSelectOnlyFloors"), CurrentPackage.Package.DisplayName,
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                                        {
                                            if (transaction.GetStatus() == TransactionStatus.Started)
                                            {
                                                transaction.RollBack();
                                            }
                                            return Result.Cancelled;
                                        }
                                        notFloor = true;
                                        continue;
                                    }
                                }
                            }
                            // Reached after a successful pick, or when the pick gives no reference
                            // or element; in the latter case notFloor stays true and the final
                            // else branch ends the command.
                            break;
                        }
                        catch
                        {
                            // PickObject throws when picking is aborted, for example with Escape.
                            // The transaction is rolled back, and notFloor stays true, so the
                            // command returns Succeeded through the else branch without changes.
                            if (transaction.GetStatus() == TransactionStatus.Started)
                            {
                                transaction.RollBack();
                            }
                            break;
                        }
                    }
                    // On panel was selected, go to support selection

                    if (selectedFloors != null &&selectedFloors.Count>0 && notFloor==false)
                    {
                        SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                        // The support-picking stage starts only after the user confirms this
                        // prompt; declining discards the transaction.
                        if (MessageBox.Show(Ac.Mui.Localization.GetString("messageNewSupportInfo"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                        {
                            if (transaction.GetStatus() == TransactionStatus.Started)
                            {
                                transaction.RollBack();
                            }
                            return Result.Cancelled;
                        }
                        try
                        {
                            //Accept support selection
                            while (true)
                            {
                                // The loop repeats until an acceptable support is picked (break)
                                // or the user declines a retry prompt (return Cancelled).
                                reference = uiApp.ActiveUIDocument.Selection.PickObject(ObjectType.Element);
                                if (reference == null) break;
                                Element elem = doc.GetElement(reference);
                                if (elem == null || elem == null) break;
                                Element newSupportElement = elem;
                                Line locationLine = null;
                                // The location line is returned through the ref argument. A null
                                // result means the element cannot act as a support, so a message
                                // is shown and the loop picks again.
                                LayoutDistributionCalculations.GetLocationLineForSupport(newSupportElement, ref locationLine);
                                if (locationLine == null)
                                {
                                    MessageBox.Show(Ac.Mui.Localization.GetString("messageLocationLineNoRetireved"), CurrentPackage.Package.DisplayName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    // Elements of this category are accepted only as a
                                    // FamilyInstance with concrete, wood or steel structural
                                    // material. Any other material shows a prompt, and OK resumes
                                    // picking.
                                    if (newSupportElement.Category.Id.IntOrLong() == -2001320)
                                    {
                                        FamilyInstance fi = newSupportElement as FamilyInstance;
                                        if (fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.Concrete ||
                                            fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.Wood ||
                                            fi.StructuralMaterialType == Autodesk.Revit.DB.Structure.StructuralMaterialType.Steel)
                                        {
                                            supportElement = newSupportElement;
                                            break;
                                        }
                                        if (MessageBox.Show(Ac.Mui.Localization.GetString("messageBeamInfo"), CurrentPackage.Package.DisplayName,
                                        MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                                        {
                                            if (transaction.GetStatus() == TransactionStatus.Started)
                                            {
                                                transaction.RollBack();
                                            }
                                            return Result.Cancelled;
                                        }
                                        continue;
                                    }

                                    // Walls and elements of the listed category ids are accepted
                                    // as supports. Anything else asks whether to retry, and OK
                                    // loops to another pick.
                                    if (newSupportElement is Wall || newSupportElement.Category.Id.IntOrLong() == -2000530 || newSupportElement.Category.Id.IntOrLong() == -2000220 || newSupportElement.Category.Id.IntOrLong() == -2001320)
                                    {
                                        supportElement = newSupportElement;
                                        break;
                                    }
                                    else if (MessageBox.Show(Ac.Mui.Localization.GetString("messageNewSupportInfo"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                                    {
                                        if (transaction.GetStatus() == TransactionStatus.Started)
                                        {
                                            transaction.RollBack();
                                        }
                                        return Result.Cancelled;
                                    }

                                }

                            }
                        }
                        catch
                        {
                            // An exception while picking the support rolls back and leaves
                            // supportElement null. The update block is then skipped, and the
                            // method returns Succeeded with nothing committed.
                            if (transaction.GetStatus() == TransactionStatus.Started)
                            {
                                transaction.RollBack();
                            }
                        }
                    }
                    else
                    {
                        // Reached when no floor was chosen (no element picked, or picking
                        // aborted). A still-open transaction is committed, and the command reports
                        // success without changing anything.
                        if (transaction.GetStatus() == TransactionStatus.Started)
                        {
                            transaction.Commit();
                        }
                        // Wrong element selected. Cancel edit.
                        return Result.Succeeded;
                    }

                    // Each selected floor is updated against the same support element. Floors are
                    // skipped when their storage entity is invalid, their XML cannot be
                    // deserialized, they are marked as cut, or they have neither a base nor an end
                    // support.
                    if (selectedFloors.Count > 0 && supportElement != null)
                    {
                        Schema schema = GeneralSmartFloorFuctions.SchemaForFloors(doc);
                        if (schema != null)
                        {
                            // Void spaces are collected once and the same list is passed by ref to
                            // every SupportChange, so changes made for one floor are visible when
                            // later floors are modified.
                            List<FamilyInstance> voidSpaceSet = VoidSpacingExtractor.GetVoidSpacesInstancec(doc);
                            // The schema GUID is stored in shared static state before any
                            // SupportChange runs.
                            GlobalParameters.SchemaGuid = schema.GUID.ToString();
                            foreach (Floor floor in selectedFloors)
                            {
                                Entity floorEntity = floor.GetEntity(schema);
                                if (floorEntity.IsValid())
                                {
                                    // The SmartFloorInformation field holds the smart floor as an
                                    // XML string; a deserialization exception is treated like a
                                    // missing value and the floor is skipped.
                                    string xmlSF = floorEntity.Get<string>(schema.GetField("SmartFloorInformation"));
                                    SmartFloor smartFloor = null;
                                    try
                                    {
                                        smartFloor = Serializer.DeserializeXml(xmlSF, typeof(SmartFloor), true) as SmartFloor;
                                    }
                                    catch
                                    {
                                        smartFloor = null;
                                    }
                                    if (smartFloor != null && smartFloor.floorGeneralInformation.cut==false)
                                    {
                                        if (smartFloor.baseSupport != null || smartFloor.endSupport != null)
                                        {
                                            SupportChange op = new SupportChange(uiApp, smartFloor, floor,supportElement);
                                            op.Modify(ref voidSpaceSet, string.Empty);
                                        }
                                    }
                                }
                            }
                        }
                        
                    }
                    if (transaction.GetStatus() == TransactionStatus.Started)
                    {
                        try
                        {
                            // Errors from regeneration or view refresh are swallowed so that the
                            // commit below still runs.
                            doc.Regenerate();
                            udoc.RefreshActiveView();
                        }
                        catch
                        {

                        }

                        if (transaction.GetStatus() == TransactionStatus.Started)
                        {
                            transaction.Commit();
                        }
                    }
                    return Result.Succeeded;
                }
                else
                {
                    // The progress bar is hidden before the dialog so the two do not overlap.
                    if (Progress.IsShown)
                    {
                        Progress.Hide(true);
                    }
                    MessageBox.Show(Ac.Mui.Localization.GetString("messageNoSmartFloors"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    if (transaction.GetStatus() == TransactionStatus.Started)
                    {
                        transaction.RollBack();
                    }
                    return Result.Cancelled;
                }

            }
            catch (Exception ex)
            {
                // Main failing
                if (transaction.GetStatus() == TransactionStatus.Started)
                {
                    // Any unexpected exception discards all changes and hides the progress bar.
                    // The failure message is shown with the exception text appended, and the
                    // command is cancelled.
                    transaction.RollBack();
                }
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
                MessageBox.Show(Ac.Mui.Localization.GetString("messageNewSupportFail") + ex.Message, CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.Cancelled;
            }
        }

    }
}
