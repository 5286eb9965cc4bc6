using System;
using AlvoNo.Revit.Extentions.Forms;
using AlvoNo.SplitExtentions.HelperClasses;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.Library
{
    public class ExtentionsTests
    {
        [Fact]
        public void CantReplaceWarningSwallower_RollsBackOnATypeThatCannotBeMadeOrAThirdAttempt()
        {
            var swallower = new CantReplaceWarningSwallower();
            var other = new FailureMessage(new FailureDefinitionId(Guid.NewGuid()));

            Assert.Equal(FailureProcessingResult.Continue,
                swallower.PreprocessFailures(new FailuresAccessor("Load", new[] { other })));
            Assert.Equal(FailureProcessingResult.ProceedWithRollBack,
                swallower.PreprocessFailures(new FailuresAccessor("Load", new[] { other, new FailureMessage(BuiltInFailures.FamilyFailures.CannotMakeTypeCB) })));

            var tried = new FailuresAccessor("Load", new[] { other });
            for (int i = 0; i < 3; i++)
                tried.GetAttemptedResolutionTypes(tried.GetFailureMessages()[0]).Add(FailureResolutionType.Default);
            int shown = TaskDialog.Shown.Count;
            Assert.Equal(FailureProcessingResult.ProceedWithRollBack, swallower.PreprocessFailures(tried));
            Assert.Equal(shown + 1, TaskDialog.Shown.Count);
        }

        [Fact]
        public void LocalizedAttribute_WrapsTheDefaultTextWhenNoTextIsKnown()
        {
            var attribute = new LocalizedAttributeSplitExtensions("unknownKey", "Width", "[", "]");
            Assert.Equal("[Width]", attribute.Description);
        }
    }
}
