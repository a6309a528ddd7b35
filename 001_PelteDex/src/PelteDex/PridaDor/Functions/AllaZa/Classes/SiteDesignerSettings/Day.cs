/*
 * Holds one day's start and end as unparsed strings.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Day
    {
        public string start { get; set; }
        public string end { get; set; }
    }
}
