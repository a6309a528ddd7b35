/*
 * Identifies a zone by id, revision and name, all kept as strings.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Zone
    {
        public string id { get; set; }
        public string revision { get; set; }
        public string name { get; set; }
    }

}
