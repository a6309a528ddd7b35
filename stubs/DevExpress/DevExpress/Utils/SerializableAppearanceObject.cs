// Stand-in for DevExpress.Utils.SerializableAppearanceObject (designer-created appearance).
namespace DevExpress.Utils
{
    public class SerializableAppearanceObject : AppearanceObject
    {
    }
}
