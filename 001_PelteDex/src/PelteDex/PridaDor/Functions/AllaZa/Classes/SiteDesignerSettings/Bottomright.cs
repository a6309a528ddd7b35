namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

/// <summary>
/// Bottom-right corner of a floor-plan image in geographic coordinates (written from its callers;
/// no copy was in the repo; same shape as Position).
/// </summary>
public class Bottomright
{
    public double lat { get; set; }
    public double lng { get; set; }
}
