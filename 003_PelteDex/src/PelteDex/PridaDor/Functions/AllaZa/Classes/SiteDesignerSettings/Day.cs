/*
 * Keeps a day's start and end as plain, unparsed strings.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Day
    {
        public string start { get; set; }
        public string end { get; set; }
    }
}
