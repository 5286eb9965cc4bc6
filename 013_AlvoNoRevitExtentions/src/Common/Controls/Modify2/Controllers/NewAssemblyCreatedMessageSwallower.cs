using Autodesk.Revit.DB;

namespace AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers;

/// <summary>
/// Deletes the warnings a transaction raises so they do not stop the command; errors stay.
/// </summary>
public class NewAssemblyCreatedMessageSwallower : IFailuresPreprocessor
{
    public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
    {
        foreach (FailureMessageAccessor message in failuresAccessor.GetFailureMessages())
        {
            if (message.GetSeverity() == FailureSeverity.Warning)
            {
                failuresAccessor.DeleteWarning(message);
            }
        }
        return FailureProcessingResult.Continue;
    }
}
