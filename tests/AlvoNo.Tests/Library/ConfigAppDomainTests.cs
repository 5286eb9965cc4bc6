using System.Collections.Generic;
using AlvoNo.ProgressBar;
using AlvoNo.Utilities.AppDomainUtils;
using Xunit;

namespace AlvoNo.Tests.Library
{
    public class ConfigAppDomainTests
    {
        [Fact]
        public void InitAppDomain_SetsLanguageHelpAndProductAndClearsActiveFunction()
        {
            ConfigAppDomain.SetActiveFunction("cSplit");
            ConfigAppDomain.InitAppDomain("de", "Architecture", "Smart Systems", "https://help.example/fpl", "Floor Panel Layout");

            Assert.Equal("de", ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsF18.LocalizationLanguage", ""));
            Assert.Equal("https://help.example/fpl", ConfigAppDomain.GetHelpUrl());
            Assert.Equal("Smart Systems", ConfigAppDomain.GetValue("ApplicationData_SubProductF18", ""));
            Assert.Equal("Floor Panel Layout", ConfigAppDomain.GetComponentDisplayName());
            Assert.Equal("", ConfigAppDomain.GetActiveFunction());
            Assert.False(Progress.CancelButtonVisible);
        }

        [Fact]
        public void DesiredLanguage_BlankIsStoredAsEnglish()
        {
            ConfigAppDomain.SetDesiredLanguage("  ");
            Assert.Equal("en", ConfigAppDomain.GetDesiredLanguage("cs"));
        }

        [Fact]
        public void GetHelpAdress_ReadsTheUrlStoredUnderTheComponentsAppGuid()
        {
            var component = new Ac.Products.Component("C", new Ac.Products.ParameterList { new Ac.Products.Parameter("AppGuid", "G-1") });
            Assert.Equal("", ConfigAppDomain.GetHelpAdress(component));

            ConfigAppDomain.SetValue("G-1HelpUrl", "https://help.example/g1");
            Assert.Equal("https://help.example/g1", ConfigAppDomain.GetHelpAdress(component));
        }
    }
}
