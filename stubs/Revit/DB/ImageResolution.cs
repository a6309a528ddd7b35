// Stand-in for Autodesk.Revit.DB.ImageResolution.
namespace Autodesk.Revit.DB
{
    public enum ImageResolution
    {
        DPI_72 = 0,
        DPI_150 = 1,
        DPI_300 = 2,
        DPI_600 = 3,
    }
}
