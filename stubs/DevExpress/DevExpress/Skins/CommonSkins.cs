// Stand-in for DevExpress.Skins.CommonSkins: the "common" skin element set of a skin.
namespace DevExpress.Skins
{
    public class CommonSkins
    {
        public const string SkinName = "Common";

        public static Skin GetSkin(ISkinProvider provider) =>
            SkinManager.Default.GetSkin(SkinName, provider?.SkinName);
    }
}
