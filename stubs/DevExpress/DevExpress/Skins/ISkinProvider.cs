// Stand-in for DevExpress.Skins.ISkinProvider (something that names a skin).
namespace DevExpress.Skins
{
    public interface ISkinProvider
    {
        string SkinName { get; }
    }
}
