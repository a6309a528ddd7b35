/*
 * Carries stream settings as plain settable properties with no validation, so nothing here keeps
 * gopDefault at or below gopMax or checks the mode strings.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Zipstream
    {
        public double gopDefault { get; set; }
        public double gopMax { get; set; }
        public string gopMode { get; set; }
        public string fpsMode { get; set; }
        public double zipStrength { get; set; }
        public string profile { get; set; }
        public bool useProjectSetting { get; set; }
        public double minDynamicFps { get; set; }
    }

}
