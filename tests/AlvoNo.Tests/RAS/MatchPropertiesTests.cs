using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class MatchPropertiesTests
    {
        [Fact]
        public void MatchPropertiesRoom_CopiesThePickedSourceOntoThePickedTargetsOnly()
        {
            var model = new RasModel();
            var source = model.Document.Create.NewRoom(model.Level0, new UV(5, 5));
            source.Name = "Office";
            source.Number = "101";
            source.LookupParameter("Comments").Set("north side");
            var target = model.Document.Create.NewRoom(model.Level0, new UV(15, 5));
            target.Number = "102";
            var other = model.Document.Create.NewRoom(model.Level1, new UV(5, 5));
            other.Name = "Store";
            model.Picks.Enqueue(source);
            model.Picks.Enqueue(target);
            Result result;
            using (new DialogScript(
                pickSource => DialogScript.Click(pickSource, "OK"),
                pickTargets => DialogScript.Click(pickTargets, "OK"),
                apply => DialogScript.Click(apply, "Yes")))
                result = model.Run("MatchPropertiesRoom");

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal("Office", target.Name);
            Assert.Equal("north side", target.LookupParameter("Comments").AsString());
            Assert.Equal("102", target.Number);
            Assert.Equal("Store", other.Name);
        }
    }
}
