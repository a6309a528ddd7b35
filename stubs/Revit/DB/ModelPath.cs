// Stand-in for Autodesk.Revit.DB.ModelPath: the path of a model.
namespace Autodesk.Revit.DB
{
    public class ModelPath
    {
        internal ModelPath(string path) { Path = path ?? string.Empty; }

        internal string Path { get; }
        public bool Empty { get { return Path.Length == 0; } }
        public bool ServerPath { get { return false; } }
        public bool CloudPath { get { return false; } }
    }
}
