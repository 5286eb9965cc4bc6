using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using AlvoNo.Revit.Extentions.Common.Controls;
using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.Revit.Extentions.Calculate.Areas;

/// <summary>
/// Window, door and floor areas of rooms, and floor elevations. Each result is written to a room
/// parameter whose name the configuration holds; a room without that parameter is skipped.
/// </summary>
public class AreasCalculator
{
    /// <summary>
    /// The file under which the parameter names are stored.
    /// </summary>
    public const string ConfigurationFile = "AreasCalculatorConfiguration.xml";

    private readonly UIApplication _uiApp;
    private readonly string _title;

    public AreasCalculator(UIApplication uiApp, string title)
    {
        _uiApp = uiApp;
        _title = title;
    }

    /// <summary>
    /// Asks for the four parameter names in turn and stores them; Cancel at any step keeps the
    /// stored ones.
    /// </summary>
    public Result Configuration()
    {
        AreasCalculatorSettings settings = AreasCalculatorSettings.Load();
        string[] labels = { "Window area parameter", "Door area parameter", "Floor area parameter", "Floor elevation parameter" };
        string[] values = { settings.WindowAreaParameter, settings.DoorAreaParameter, settings.FloorAreaParameter, settings.FloorElevationParameter };
        for (int i = 0; i < labels.Length; i++)
        {
            FormGetValue form = new FormGetValue(_title, typeof(string), labels[i] + " (" + values[i] + ")");
            if (form.ShowDialog() != DialogResult.OK)
            {
                return Result.Cancelled;
            }
            if (!string.IsNullOrWhiteSpace((string)form.ReturnValue))
            {
                values[i] = form.ReturnValue;
            }
        }
        settings.WindowAreaParameter = values[0];
        settings.DoorAreaParameter = values[1];
        settings.FloorAreaParameter = values[2];
        settings.FloorElevationParameter = values[3];
        ApplicationData.SerializeXml(settings, ConfigurationFile);
        return Result.Succeeded;
    }

    /// <summary>
    /// For every placed room: the summed area (width × height) of the windows and of the doors
    /// that open from or to it, and its floor area (the room's area).
    /// </summary>
    public Result CommandUpdateArea()
    {
        AreasCalculatorSettings settings = AreasCalculatorSettings.Load();
        Document document = _uiApp.ActiveUIDocument.Document;
        List<FamilyInstance> instances = new FilteredElementCollector(document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
        foreach (Room room in Rooms(document))
        {
            SetDouble(room, settings.WindowAreaParameter, OpeningArea(instances, room, BuiltInCategory.OST_Windows));
            SetDouble(room, settings.DoorAreaParameter, OpeningArea(instances, room, BuiltInCategory.OST_Doors));
            SetDouble(room, settings.FloorAreaParameter, room.Area);
        }
        return Result.Succeeded;
    }

    /// <summary>
    /// For every placed room: the elevation of its floor, its level's elevation plus its base offset.
    /// </summary>
    public Result CommandUpdateFloorElevations()
    {
        AreasCalculatorSettings settings = AreasCalculatorSettings.Load();
        foreach (Room room in Rooms(_uiApp.ActiveUIDocument.Document))
        {
            SetDouble(room, settings.FloorElevationParameter, ((room.Document.GetElement(room.LevelId) as Level)?.Elevation ?? 0) + room.BaseOffset);
        }
        return Result.Succeeded;
    }

    private static IEnumerable<Room> Rooms(Document document)
    {
        return new FilteredElementCollector(document).OfClass(typeof(SpatialElement)).OfType<Room>().Where(r => r.Location != null).ToList();
    }

    private static double OpeningArea(List<FamilyInstance> instances, Room room, BuiltInCategory category)
    {
        double area = 0;
        foreach (FamilyInstance instance in instances.Where(i => i.Category != null && i.Category.BuiltInCategory == category))
        {
            if ((instance.FromRoom != null && instance.FromRoom.Id == room.Id) || (instance.ToRoom != null && instance.ToRoom.Id == room.Id))
            {
                Element type = instance.Document.GetElement(instance.GetTypeId());
                Parameter width = instance.get_Parameter(BuiltInParameter.FAMILY_WIDTH_PARAM) ?? type?.get_Parameter(BuiltInParameter.FAMILY_WIDTH_PARAM);
                Parameter height = instance.get_Parameter(BuiltInParameter.FAMILY_HEIGHT_PARAM) ?? type?.get_Parameter(BuiltInParameter.FAMILY_HEIGHT_PARAM);
                if (width != null && height != null)
                {
                    area += width.AsDouble() * height.AsDouble();
                }
            }
        }
        return area;
    }

    private static void SetDouble(Element element, string parameterName, double value)
    {
        Parameter parameter = string.IsNullOrEmpty(parameterName) ? null : element.LookupParameter(parameterName);
        if (parameter != null && !parameter.IsReadOnly && parameter.StorageType == StorageType.Double)
        {
            parameter.Set(value);
        }
    }
}
