// Stand-in for Autodesk.Revit.Exceptions.InvalidObjectException: an API object no longer valid (e.g. a deleted element).
namespace Autodesk.Revit.Exceptions
{
    public class InvalidObjectException : InvalidOperationException
    {
        public InvalidObjectException() { }
        public InvalidObjectException(string message) : base(message) { }
    }
}
