/*
 * Document extension methods that look up shared parameters through the Floors category. Both
 * methods first ask a collector for elements of that category. If it returns nothing, they create
 * a dummy floor inside a SubTransaction so that there is an element to inspect, and later delete
 * it with the same SubTransaction object restarted. Because SubTransaction is used, a transaction
 * must already be open on the document when either method is called. GetGlobalSharedParameter
 * delegates the choice of parameter to InstaceTextParametersGetter.GetParameterOnlyShared.
 * ExistsSelectedGlobalSharedParameter checks a single floor element for a shared parameter by
 * exact name.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlvoNo.ElementUtils;
using AlvoNo.FloorPanelLayout.Functions;
using AlvoNo.Revit.Extentions.Common.Controls.SortMarkClasses;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.Utilities;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Ac.Mui;
#endregion

namespace AlvoNo.FloorPanelLayout.Helpers
{
    public static class ParamUtils
    {
        /// <summary>
        /// Gets the name of the shared parameter.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="parameterType">Type of the shared parameter.</param>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>
        public static string GetGlobalSharedParameter(this Document doc, ForgeTypeId parameterType, string caption = null)
        {
            string nameParameter = string.Empty;
            // The outer catch swallows every exception that escapes the inner blocks, so on
            // failure the method returns an empty string rather than throwing.
            try
            {
                // This sub-transaction is used twice: once to create the dummy floor and again to
                // delete it.
                SubTransaction st = new SubTransaction(doc);
                Category category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Floors);
                Floor dummyFloor = null;
                IList<Element> GetAllFloorTypes = CollectorUtils.GetElementsOfCategory(doc, category, null);
                // A null result and an empty list are treated alike; either one triggers creation
                // of the dummy floor.
                if (GetAllFloorTypes == null || (GetAllFloorTypes != null && GetAllFloorTypes.Count == 0))
                {
                    try
                    {
                        st.Start();
                        dummyFloor = FloorUtils.CreateDummyFloor(doc);
                        st.Commit();
                    }
                    catch
                    {
                        // If dummy creation fails, the creation is rolled back, dummyFloor stays
                        // null, and the parameter lookup still runs.
                        if (st.GetStatus() == TransactionStatus.Started ||
                                            st.GetStatus() == TransactionStatus.Error)
                        {
                            st.RollBack();
                        }
                    }
                }
                SubTransaction st1 = new SubTransaction(doc);
                try
                {
                    st1.Start();
                    // This call is wrapped in its own sub-transaction because it may change the
                    // document, for example by binding a parameter.
                    nameParameter = InstaceTextParametersGetter.GetParameterOnlyShared(
                       doc, category, "", parameterType, string.Empty, true, caption);
                    if (!string.IsNullOrEmpty(nameParameter))
                    {
                        st1.Commit();
                    }

                    // When no name was returned, the changes the getter made are discarded here.
                    st1.RollBack();
                }
                catch
                {
                    if (st1.GetStatus() == TransactionStatus.Started ||
                                                       st1.GetStatus() == TransactionStatus.Error)
                    {
                        st1.RollBack();
                    }
                }
                // The dummy floor is deleted afterwards, so it is never left in the document as a
                // side effect.
                if (dummyFloor != null)
                {
                    try
                    {
                        st.Start();
                        DocumentUtils.DeleteElement(doc, dummyFloor);
                        st.Commit();
                    }
                    catch
                    {
                        if (st.GetStatus() == TransactionStatus.Started ||
                                          st.GetStatus() == TransactionStatus.Error)
                        {
                            st.RollBack();
                        }
                    }
                }
            }
            catch
            {
            }

            return nameParameter;
        }

        /// <summary>
        /// Returns true only when the first non-null floor element found, or the dummy floor, has a
        /// shared parameter whose name exactly matches parameterName.
        /// </summary>
        public static bool ExistsSelectedGlobalSharedParameter(this Document doc, string parameterName)
        {
            bool exist = false;
            SubTransaction st = new SubTransaction(doc);
            Category category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Floors);
            Floor dummyFloor = null;
            IList<Element> floorTypes = CollectorUtils.GetElementsOfCategory(doc, category, null);
            if (floorTypes == null || (floorTypes != null && floorTypes.Count == 0))
            {
                try
                {
                    st.Start();
                    dummyFloor = FloorUtils.CreateDummyFloor(doc);
                    st.Commit();
                }
                catch
                {
                    if (st.GetStatus() == TransactionStatus.Started ||
                                        st.GetStatus() == TransactionStatus.Error)
                    {
                        st.RollBack();
                    }
                }
            }
            Parameter parameter = null;
            // A dummy floor replaces the collector result, so it becomes the only element
            // inspected.
            if (dummyFloor != null)
            {
                floorTypes = new List<Element>();
                floorTypes.Add(dummyFloor);
            }
            if (floorTypes != null && floorTypes.Count > 0)
            {
                Parameter floorParameter = null;
                // The loop stops at the first non-null element whether or not that element has the
                // parameter. Later floors are never checked.
                foreach (Element elem in floorTypes)
                {
                    if (elem != null)
                    {
                        floorParameter = GeneralSmartFloorFuctions.GetSharedParameterFromElementByName(elem, parameterName);
                        break;
                    }
                }
                if (floorParameter != null)
                {
                    parameter = floorParameter;
                }
            }

            if (parameter != null)
            {
                exist = true;
            }
            // Deletes the dummy floor so the check leaves the document unchanged. A failed delete
            // is rolled back.
            if (dummyFloor != null)
            {
                st.Start();
                try
                {
                    DocumentUtils.DeleteElement(doc, dummyFloor);
                    st.Commit();
                }
                catch
                {
                    if (st.GetStatus() == TransactionStatus.Started ||
                                      st.GetStatus() == TransactionStatus.Error)
                    {
                        st.RollBack();
                    }
                }
            }
            return exist;
        }
    }
}
