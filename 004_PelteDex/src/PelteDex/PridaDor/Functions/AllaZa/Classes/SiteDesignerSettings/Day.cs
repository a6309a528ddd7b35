/*
 * Day window whose start and end both default to "sunrise-0".
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Day
    {
        public string start { get; set; } = "sunrise-0";
        public string end {  get; set; } = "sunrise-0";
    }
}
