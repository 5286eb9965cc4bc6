// Stand-in for Revit's Autodesk.Revit.DB.FailureHandlingOptions: how a transaction handles failures on commit.
namespace Autodesk.Revit.DB
{
    public class FailureHandlingOptions
    {
        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor preprocessor) => this;

        public FailureHandlingOptions SetClearAfterRollback(bool clear) => this;
    }
}
