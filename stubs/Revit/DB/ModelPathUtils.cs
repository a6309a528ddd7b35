// Stand-in for Autodesk.Revit.DB.ModelPathUtils.
namespace Autodesk.Revit.DB
{
    public static class ModelPathUtils
    {
        public static string ConvertModelPathToUserVisiblePath(ModelPath path) { return path?.Path ?? string.Empty; }
        public static ModelPath ConvertUserVisiblePathToModelPath(string path) { return new ModelPath(path); }
    }
}
