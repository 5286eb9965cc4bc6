using System;
using System.Collections.Generic;
using System.IO;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.Library
{
    public class Setting
    {
        public string Name { get; set; }
    }

    public class ApplicationDataTests : IDisposable
    {
        private readonly string _product = "AlvoNoTests_" + Guid.NewGuid().ToString("N");

        public ApplicationDataTests()
        {
            ConfigAppDomain.SetValue("ApplicationData_ProductF18", _product);
            ConfigAppDomain.SetValue("ApplicationData_SubProductF18", "Sub");
        }

        public void Dispose()
        {
            string root = ApplicationData.GetApplicationData();
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            ConfigAppDomain.SetValue("ApplicationData_ProductF18", null);
            ConfigAppDomain.SetValue("ApplicationData_SubProductF18", null);
        }

        [Fact]
        public void GetFileName_CreatesSlashSeparatedSubfoldersAndIndexesAnExistingFile()
        {
            string path = ApplicationData.GetFileName("rules/a.xml", ApplicationData.FileExistsAction.AddIndex);
            string expected = Path.Combine(ApplicationData.GetApplicationDataAndToolFolder(), "rules", "a.xml");
            Assert.True(Directory.Exists(Path.GetDirectoryName(expected)));

            File.WriteAllText(path, "x");
            Assert.True(File.Exists(expected));
            string indexed = ApplicationData.GetFileName("rules/a.xml", ApplicationData.FileExistsAction.AddIndex);
            Assert.Equal("a1.xml", Path.GetFileName(indexed));

            string deleted = ApplicationData.GetFileName("rules/a.xml", ApplicationData.FileExistsAction.Delete);
            Assert.False(File.Exists(deleted));
        }

        [Fact]
        public void SerializeXml_RoundTripsAndAMissingFileGivesNull()
        {
            ApplicationData.SerializeXml(new Setting { Name = "walls" }, "setting.xml");

            var read = ApplicationData.DeserializeXml(typeof(Setting), "setting.xml") as Setting;
            Assert.Equal("walls", read.Name);
            Assert.Null(ApplicationData.DeserializeXml(typeof(Setting), "missing.xml"));
        }

        [Fact]
        public void SerializeXmlWithPreservedDates_KeepsTheFilesDates()
        {
            string path = ApplicationData.GetFilePath("dated.xml");
            ApplicationData.SerializeXmlWithPath(new Setting { Name = "old" }, path);
            var written = new DateTime(2020, 1, 2, 3, 4, 5);
            File.SetLastWriteTime(path, written);

            ApplicationData.SerializeXmlWithPreservedDates(new Setting { Name = "new" }, path);

            Assert.Equal(written, File.GetLastWriteTime(path));
            Assert.Equal("new", ((Setting)ApplicationData.DeserializeXmlFromPath(typeof(Setting), path)).Name);
        }

        [Fact]
        public void SetLibraryPaths_ReplacesEveryOlderVariantWithOnePrefixedEntry()
        {
            var application = new UIControlledApplication();
            application.ControlledApplication.SetLibraryPaths(new Dictionary<string, string>
            {
                { "Floors", "/old" }, { "T4R Floors", "/older" }, { "Other", "/other" }
            });

            ApplicationData.SetLibraryPaths(application, "Floors", "/lib");

            var paths = application.ControlledApplication.GetLibraryPaths();
            Assert.Equal(new[] { "Other", "T4B Floors" }, new SortedSet<string>(paths.Keys));
            Assert.Equal("/lib", paths["T4B Floors"]);
        }

        [Fact]
        public void GetFeatureDisplayString_NamesTheComponentAndTheActiveFunction()
        {
            ConfigAppDomain.SetComponentDisplayName("Smart Floors");
            ConfigAppDomain.SetActiveFunction("");
            Assert.Equal("Smart Floors", ApplicationData.GetFeatureDisplayString());

            ConfigAppDomain.SetActiveFunction("Place floors");
            Assert.Equal("Smart Floors - Place floors", ApplicationData.GetFeatureDisplayString());
            ConfigAppDomain.SetActiveFunction("");
        }
    }
}
