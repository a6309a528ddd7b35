/*
 * Holds start and end as plain strings, with no parsing or checking.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
public class Day
{
    public string start { get; set; }

    public string end { get; set; }
}
