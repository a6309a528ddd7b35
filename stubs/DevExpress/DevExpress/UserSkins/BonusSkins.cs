// Stand-in for DevExpress.UserSkins.BonusSkins (registers the extra skins).
namespace DevExpress.UserSkins
{
    public static class BonusSkins
    {
        public static bool Registered { get; private set; }
        public static void Register() => Registered = true;
    }
}
