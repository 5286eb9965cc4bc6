using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class AreasCalculatorTests
    {
        [Fact]
        public void UpdateAreaAndFloorElevations_WriteTheRoomsOpeningFloorAreasAndFloorElevation()
        {
            var model = new RasModel();
            File.Delete(RasModel.UserFile(AlvoNo.Revit.Extentions.Calculate.Areas.AreasCalculator.ConfigurationFile));
            var office = model.Document.Create.NewRoom(model.Level1, new UV(5, 5));
            office.BaseOffset = 0.5;
            foreach (var name in new[] { "Window Area", "Door Area", "Floor Area", "Floor Elevation" })
                office.AddParameter(name, StorageType.Double, 0.0);
            Opening(model, BuiltInCategory.OST_Windows, 4, 5).ToRoom = office;
            Opening(model, BuiltInCategory.OST_Windows, 2, 5).FromRoom = office;
            Opening(model, BuiltInCategory.OST_Doors, 3, 7).FromRoom = office;
            Opening(model, BuiltInCategory.OST_Doors, 3, 7);

            Assert.Equal(Result.Succeeded, model.Run("CommandUpdateArea"));
            Assert.Equal(Result.Succeeded, model.Run("CommandUpdateFloorElevations"));

            Assert.Equal(30, office.LookupParameter("Window Area").AsDouble(), 6);
            Assert.Equal(21, office.LookupParameter("Door Area").AsDouble(), 6);
            Assert.Equal(100, office.LookupParameter("Floor Area").AsDouble(), 6);
            Assert.Equal(10.5, office.LookupParameter("Floor Elevation").AsDouble(), 6);
        }

        private static FamilyInstance Opening(RasModel model, BuiltInCategory category, double width, double height)
        {
            var instance = new FamilyInstance(model.Document, category, new XYZ(0, 5, 10));
            instance.AddParameter("Width", StorageType.Double, width, BuiltInParameter.FAMILY_WIDTH_PARAM);
            instance.AddParameter("Height", StorageType.Double, height, BuiltInParameter.FAMILY_HEIGHT_PARAM);
            return instance;
        }
    }
}
