// ReSharper disable once CheckNamespace
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class MountingEnvironment
{
    public string id { get; set; }
    public string revision { get; set; }
    /// <summary>
    /// Nullable, so a missing identifier stays null rather than turning into zero.
    /// </summary>
    public long? piaId { get; set; }
    public string name { get; set; }
}
