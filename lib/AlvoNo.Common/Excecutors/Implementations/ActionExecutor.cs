namespace AlvoNo.Common.Excecutors.Implementations;

/// <summary>
/// Runs actions for a window that stays open (in Revit, through an external event).
/// </summary>
public class ActionExecutor
{
}
