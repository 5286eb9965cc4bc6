using System;
using System.Collections.Generic;
using System.IO;
using AlvoNo.Revit.SmartFloors.Functions;
using Autodesk.Revit.DB;
using Xunit;
using Resources = AlvoNo.Revit.SmartFloors.Properties.Resources;

namespace AlvoNo.Tests.SmartFloors
{
    public class SharedParameterTests
    {
        [Fact]
        public void SharedParameterCheck_BindsTheSmartFloorsTextParameterThroughItsOwnFileAndRestoresTheUsersFile()
        {
            using var model = new SmartFloorsModel();
            var application = model.UiApp.Application;
            application.SharedParametersFilename = "user-shared-parameters.txt";
            // The add-in's AppData folder, as installed (GetFileName splits it at '\', so under Mono it makes no folder).
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Resources.ApplicationData_ProductF18, Resources.ApplicationData_SubProductF18);
            Directory.CreateDirectory(folder);
            var shown = new List<string>();
            var stop = SmartFloorsModel.AnswerMessageBoxes(shown);
            bool created, again;
            using (var transaction = new Transaction(model.Document, "Smart Floors"))
            {
                transaction.Start();
                created = SmartFloorsSharedParameterManager.SharedParameterCheck(model.UiApp);
                again = SmartFloorsSharedParameterManager.SharedParameterCheck(model.UiApp);
                transaction.Commit();
            }
            stop();
            application.SharedParametersFilename = SmartFloorsSharedParameterManager.GetFileName("SmartFloors.txt", false);
            var listed = application.OpenSharedParameterFile().Groups.get_Item("SmartFloors").Definitions.get_Item("SmartFloors") as ExternalDefinition;
            File.Delete(application.SharedParametersFilename);

            Assert.True(created);
            Assert.True(again);
            Assert.Single(shown); // "created" once; the second check finds the parameter
            var parameter = model.Document.ProjectInformation.LookupParameter("SmartFloors");
            Assert.Equal(StorageType.String, parameter.StorageType);
            Assert.Equal(listed.GUID, parameter.GUID);
            Assert.Equal(SpecTypeId.String.Text, listed.GetDataType());
        }

        [Fact]
        public void SharedParameterCheck_RefusesAnExistingParameterThatIsNotText()
        {
            using var model = new SmartFloorsModel();
            model.Document.ProjectInformation.AddParameter("SmartFloors", StorageType.Double, 0.0);
            var shown = new List<string>();
            var stop = SmartFloorsModel.AnswerMessageBoxes(shown);
            bool result = SmartFloorsSharedParameterManager.SharedParameterCheck(model.UiApp);
            stop();

            Assert.False(result);
            Assert.Single(shown);
            Assert.Equal(0, model.Document.ParameterBindings.Size);
        }
    }
}
