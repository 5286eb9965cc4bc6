/*
 * Provides two floor helpers. The first scans an element's parameters and returns the first shared
 * parameter whose definition name matches exactly. The second sums the layer widths of a floor
 * type's compound structure and formats the total in the document's visible units. ParamUtils uses
 * the parameter lookup to test whether a shared parameter exists on floors.
 */
#region Namespaces
using System;
using Autodesk.Revit.DB;
using AlvoNo.ElementUtils;
using AlvoNo.Geometry;
using AlvoNo.ElementExtentions;
using AlvoNo.Utilities;
using AlvoNo.FloorPanelLayout.Helpers;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.CompoundStructureExtensions;
#endregion

namespace AlvoNo.FloorPanelLayout.Functions
{
    public class GeneralSmartFloorFuctions
    {
        public static Parameter GetSharedParameterFromElementByName(Element e, string parameterName)
        {
            // A null element or an empty name returns null without touching the parameter set.
            if (e is null || string.IsNullOrEmpty(parameterName))
            {
                return null;
            }
            Parameter parameter = null;

            try
            {
                ParameterSet parameterSet = e.ParametersSet();
                if (parameterSet.Size > 0)
                {
                    foreach (Parameter parameterElements in parameterSet)
                    {
                        if (parameterElements != null && parameterElements.IsShared)
                        {
                            // The match is case-sensitive, and the break keeps the first shared
                            // match when several share a name.
                            if ((parameterElements.Definition.Name.Equals(parameterName)))
                            {
                                parameter = parameterElements;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception while enumerating also yields null, so a caller cannot tell a
                // failure from a missing parameter.
                parameter = null;
            }
            return parameter;
        }

        public static string GetFloorThicness(Document doc, FloorType floor)
        {
            double totalThickness = 0;
            // Widths are added in API internal units before conversion. For example, layers of 0.5
            // and 0.25 give 0.75, which is then turned into the display string.
            foreach (var layer in floor.GetCompoundStructure().GetLayers())
            {
                totalThickness += layer.Width;
            }
            return MyUnit.ConvertLengthFromApiToVisibleStringValue(totalThickness, doc);
        }
    }
}
