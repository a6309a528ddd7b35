// Stand-in for DevExpress.Skins.SkinManager: registry of skins by name.
using System.Collections.Generic;

namespace DevExpress.Skins
{
    public class SkinManager
    {
        private static readonly Dictionary<string, Skin> skins = new Dictionary<string, Skin>();

        public static SkinManager Default { get; } = new SkinManager();
        public static bool AllowFormSkins { get; private set; }

        public static void EnableFormSkins() => AllowFormSkins = true;
        public static void DisableFormSkins() => AllowFormSkins = false;

        public Skin GetSkin(string productName, string skinName)
        {
            string key = productName + "/" + (skinName ?? string.Empty);
            lock (skins)
            {
                if (!skins.TryGetValue(key, out var skin)) skins[key] = skin = new Skin(skinName);
                return skin;
            }
        }

        public IEnumerable<string> RegisteredSkinNames { get { lock (skins) return new List<string>(skins.Keys); } }
    }
}
