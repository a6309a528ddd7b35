/*
 * Holds start and end strings for a single day.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Day {
    public string start { get; set; }
    public string end { get; set; }
}
