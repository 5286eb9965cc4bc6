// Stand-in for Revit's Autodesk.Revit.DB.FailureHandlingOptions: how a transaction handles failures on commit.
namespace Autodesk.Revit.DB
{
    public class FailureHandlingOptions
    {
        public IFailuresPreprocessor FailuresPreprocessor { get; private set; }

        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor preprocessor)
        {
            FailuresPreprocessor = preprocessor;
            return this;
        }

        public FailureHandlingOptions SetClearAfterRollback(bool clear) => this;
    }
}
