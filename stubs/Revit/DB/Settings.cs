// Stand-in for Autodesk.Revit.DB.Settings: document settings (its categories).
namespace Autodesk.Revit.DB
{
    public class Settings
    {
        internal Settings() { }

        public Categories Categories { get; } = new Categories();
    }
}
