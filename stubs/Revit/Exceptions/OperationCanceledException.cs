// Stand-in for Autodesk.Revit.Exceptions.OperationCanceledException: thrown when the user cancels an interactive operation (e.g. a pick).
namespace Autodesk.Revit.Exceptions
{
    public class OperationCanceledException : ApplicationException
    {
        public OperationCanceledException() { }
        public OperationCanceledException(string message) : base(message) { }
    }
}
