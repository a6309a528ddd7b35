// Stand-in for Autodesk.Revit.DB.Visual.Asset (the add-in imports the namespace only).
namespace Autodesk.Revit.DB.Visual
{
    public class Asset
    {
        internal Asset() { }

        public string Name { get; internal set; } = string.Empty;
    }
}
