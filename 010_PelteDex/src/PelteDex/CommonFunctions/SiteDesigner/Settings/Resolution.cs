/*
 * Holds a resolution as horizontal and vertical integer sizes.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Resolution
{
    public int horizontal { get; set; }
    public int vertical { get; set; }
}
