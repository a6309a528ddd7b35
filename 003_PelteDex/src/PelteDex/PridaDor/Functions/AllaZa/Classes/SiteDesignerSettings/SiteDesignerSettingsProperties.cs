/*
 * Settings class with only an empty parameterless constructor and no members.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    internal class SiteDesignerSettingsProperties
    {
        public SiteDesignerSettingsProperties()
        {
        }
    }
}
