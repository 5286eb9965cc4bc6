/*
 * Turns a Revit document and a floor type name, both supplied by a multi-binding, into that floor
 * type's thickness for display.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Autodesk.Revit.DB;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.FloorPanelLayout.Functions;

namespace AlvoNo.FloorPanelLayout.View.Converters
{
	internal class FloorTypeThicknessConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Both bound values must be present in this order, a Document and then a non-empty
            // name; anything else yields null.
            if (values != null && values.Length == 2 && values[0] != null && values[0] is Document doc && !String.IsNullOrEmpty(values[1] as String))
            {
                var name = values[1] as String;
                // Names are matched exactly and the first match wins, so two types sharing a name
                // resolve to whichever one FloorTypes lists first.
                var floorType = FloorUtils.FloorTypes(doc).Where(t => t.Name == name).FirstOrDefault();

                if (floorType != null)
                {
                    return GeneralSmartFloorFuctions.GetFloorThicness(doc, (FloorType)floorType);
                }
            }
            return null;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
