// Stand-in for Revit's Autodesk.Revit.UI.TaskDialog: records what it showed instead of a window.
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public class TaskDialog
    {
        /// <summary>Every dialog shown in this process, as (title, main instruction).</summary>
        public static List<KeyValuePair<string, string>> Shown { get; } = new List<KeyValuePair<string, string>>();

        public TaskDialog(string title) { Title = title; }

        public string Title { get; set; }
        public string MainInstruction { get; set; }

        public TaskDialogResult Show()
        {
            Shown.Add(new KeyValuePair<string, string>(Title, MainInstruction));
            return TaskDialogResult.Ok;
        }

        public static TaskDialogResult Show(string title, string mainInstruction) =>
            new TaskDialog(title) { MainInstruction = mainInstruction }.Show();

        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons) =>
            new TaskDialog(title) { MainInstruction = mainInstruction }.Show();
    }

    public enum TaskDialogResult
    {
        Ok = 1,
        Yes = 6,
    }

    [System.Flags]
    public enum TaskDialogCommonButtons
    {
        Yes = 2,
        No = 4,
    }
}
