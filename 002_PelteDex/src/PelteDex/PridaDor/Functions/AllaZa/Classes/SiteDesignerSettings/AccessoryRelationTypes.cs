namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// The relationType values SiteDesignerSettings.BuildAccessories writes on a camera's
    /// accessories: mounting, mounting accessories and housing accessories in that order, then
    /// the generic accessory of the element.
    /// </summary>
    public static class AccessoryRelationTypes
    {
        public const string PrimaryMount = "mntacctp";
        public const string DeviceMount = "mntacctp2";
        public const string EnvironmentEnclosure = "haotype";
        public const string Accessory = "Accessory of Element";
    }
}
