/*
 * Places one object on a map by its id, with X and Y offsets and a lock flag.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Mapitem
{
    public string objectId { get; set; }
    public bool deviceLocked { get; set; }
    public double offsetX { get; set; }
    public double offsetY { get; set; }
}
