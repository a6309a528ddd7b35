/*
 * Identifies a mounting environment by id, revision, name and an optional piaId.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
public class MountingEnvironment
{
    public string id { get; set; }

    public string revision { get; set; }

    public long? piaId { get; set; }

    public string name { get; set; }

}
