/*
 * Holds a horizontal and a vertical integer value as settable properties.
 */
namespace PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Resolution
{
    public int horizontal { get; set; }
    public int vertical { get; set; }
}
