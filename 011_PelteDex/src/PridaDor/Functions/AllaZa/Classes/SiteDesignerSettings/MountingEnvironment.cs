/*
 * Identifies a mounting environment by id, revision and name, with a piaId that may be null.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class MountingEnvironment
    {
        public string id { get; set; }
        public string revision { get; set; }
        public long? piaId { get; set; }
        public string name { get; set; }
    }
}
