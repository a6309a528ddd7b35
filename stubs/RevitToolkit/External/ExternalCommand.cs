// Stand-in for RevitToolkit.External.ExternalCommand: base of a command. The host calls
// IExternalCommand.Execute(commandData, ref message, elements); the base keeps them (ExternalCommandData,
// ErrorMessage, ElementSet) for the override Execute(), then hands back ErrorMessage and Result.
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitToolkit.External
{
    public abstract class ExternalCommand : IExternalCommand
    {
        public ExternalCommandData ExternalCommandData { get; private set; }

        /// <summary>The message given back to the host (shown by it when Result is Failed).</summary>
        public string ErrorMessage { get; set; } = string.Empty;

        /// <summary>The elements the host highlights when Result is Failed.</summary>
        public ElementSet ElementSet { get; private set; }

        public Result Result { get; set; } = Result.Succeeded;

        public abstract void Execute();

        Result IExternalCommand.Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            ExternalCommandData = commandData;
            ErrorMessage = message ?? string.Empty;
            ElementSet = elements ?? new ElementSet();
            Result = Result.Succeeded;
            Execute();
            message = ErrorMessage;
            return Result;
        }
    }
}
