// Stand-in for DevExpress.Skins.SkinProviderHelper (makes an ISkinProvider from a skin name).
namespace DevExpress.Skins
{
    public static class SkinProviderHelper
    {
        private sealed class NamedSkinProvider : ISkinProvider
        {
            public NamedSkinProvider(string name) { SkinName = name; }
            public string SkinName { get; }
        }

        public static ISkinProvider GetSkinProvider(string skinName) => new NamedSkinProvider(skinName);
    }
}
