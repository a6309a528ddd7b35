/*
 * Plain data record for one door, holding its id, display name and UID as strings.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Door
{
    public string doorId { get; set; }
    public string doorName { get; set; }
    public string doorUID { get; set; }
}
