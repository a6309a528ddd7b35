namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

/// <summary>
/// Top-left corner of a floor-plan image in geographic coordinates (written from its callers; no
/// copy was in the repo; same shape as Position).
/// </summary>
public class Topleft
{
    public double lat { get; set; }
    public double lng { get; set; }
}
