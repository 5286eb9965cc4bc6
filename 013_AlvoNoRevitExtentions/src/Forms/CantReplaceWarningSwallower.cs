using System.Collections.Generic;
using Autodesk.Revit.DB;
using TaskDialog = Autodesk.Revit.UI.TaskDialog;

namespace AlvoNo.Revit.Extentions.Forms;

/// <summary>
/// Обрабатывает ошибки при загрузке семейств: откатывает транзакцию, если ошибку не удалось разрешить
/// за три попытки или если тип семейства не может быть создан (CannotMakeTypeCB).
/// </summary>
public class CantReplaceWarningSwallower : IFailuresPreprocessor
{
    public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
    {
        var resList = new List<FailureResolutionType>();
        var failureMessage = new List<FailureMessageAccessor>();
        var fma = failuresAccessor.GetFailureMessages();
        var strDocTransactionName = failuresAccessor.GetTransactionName();
        foreach (var msg in fma)
        {
            // The first message already tried three or more times ends the loop and rolls back the
            // whole transaction, so later messages are never checked.
            if (failuresAccessor.GetAttemptedResolutionTypes(msg).Count >= 3)
            {
                TaskDialog.Show("Error", "Cannot resolve failures - transaction will be rolled back.");
                return FailureProcessingResult.ProceedWithRollBack;
            }
            // This failure rolls back without telling the user.
            if (msg.GetFailureDefinitionId() == BuiltInFailures.FamilyFailures.CannotMakeTypeCB)
                return FailureProcessingResult.ProceedWithRollBack;
        }

        // Reached only when no message met either rule, so the load goes on.
        return FailureProcessingResult.Continue;
    }
}
