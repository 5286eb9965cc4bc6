// Stand-in for Revit's Autodesk.Revit.UI.TaskDialog: records what it showed instead of a window.
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public class TaskDialog
    {
        /// <summary>Every dialog shown in this process, as (title, main instruction).</summary>
        public static List<KeyValuePair<string, string>> Shown { get; } = new List<KeyValuePair<string, string>>();

        /// <summary>What Show answers; a test or a try sets it as the user's click.</summary>
        public static TaskDialogResult NextResult { get; set; } = TaskDialogResult.Ok;

        public TaskDialog(string title) { Title = title; }

        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }

        public TaskDialogResult Show()
        {
            Shown.Add(new KeyValuePair<string, string>(Title, MainInstruction ?? MainContent));
            return NextResult;
        }

        public static TaskDialogResult Show(string title, string mainInstruction) =>
            new TaskDialog(title) { MainInstruction = mainInstruction }.Show();

        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons) =>
            new TaskDialog(title) { MainInstruction = mainInstruction, CommonButtons = buttons }.Show();
    }

    public enum TaskDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        Retry = 4,
        Yes = 6,
        No = 7,
        Close = 8,
    }

    [System.Flags]
    public enum TaskDialogCommonButtons
    {
        None = 0,
        Ok = 1,
        Yes = 2,
        No = 4,
        Cancel = 8,
        Retry = 16,
        Close = 32,
    }
}
