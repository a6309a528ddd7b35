// Stand-in for Autodesk.Revit.UI.TaskDialog: Show prints the dialog's text (title, main instruction, content)
// to the console and answers with its default button: DefaultButton when set, else the first of its
// common buttons (Close when it has none).
using System;
using System.Linq;

namespace Autodesk.Revit.UI
{
    public class TaskDialog
    {
        private static readonly TaskDialogCommonButtons[] ButtonOrder = { TaskDialogCommonButtons.Ok, TaskDialogCommonButtons.Yes, TaskDialogCommonButtons.No, TaskDialogCommonButtons.Cancel, TaskDialogCommonButtons.Retry, TaskDialogCommonButtons.Close };

        public TaskDialog(string title)
        {
            Title = title;
        }

        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }
        public TaskDialogResult DefaultButton { get; set; }

        public TaskDialogResult Show()
        {
            Console.WriteLine("[TaskDialog] " + Title);
            if (!string.IsNullOrEmpty(MainInstruction)) Console.WriteLine(MainInstruction);
            if (!string.IsNullOrEmpty(MainContent)) Console.WriteLine(MainContent);
            var answer = Answer();
            Console.WriteLine("[TaskDialog answered] " + answer);
            return answer;
        }

        private TaskDialogResult Answer()
        {
            if (DefaultButton != TaskDialogResult.None) return DefaultButton;
            var first = ButtonOrder.FirstOrDefault(b => (CommonButtons & b) != 0);
            return first == TaskDialogCommonButtons.None ? TaskDialogResult.Close : ToResult(first);
        }

        private static TaskDialogResult ToResult(TaskDialogCommonButtons button)
        {
            switch (button)
            {
                case TaskDialogCommonButtons.Ok: return TaskDialogResult.Ok;
                case TaskDialogCommonButtons.Yes: return TaskDialogResult.Yes;
                case TaskDialogCommonButtons.No: return TaskDialogResult.No;
                case TaskDialogCommonButtons.Cancel: return TaskDialogResult.Cancel;
                case TaskDialogCommonButtons.Retry: return TaskDialogResult.Retry;
                default: return TaskDialogResult.Close;
            }
        }

        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            return new TaskDialog(title) { MainInstruction = mainInstruction }.Show();
        }

        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons)
        {
            return new TaskDialog(title) { MainInstruction = mainInstruction, CommonButtons = buttons }.Show();
        }

        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons, TaskDialogResult defaultButton)
        {
            return new TaskDialog(title) { MainInstruction = mainInstruction, CommonButtons = buttons, DefaultButton = defaultButton }.Show();
        }
    }
}
