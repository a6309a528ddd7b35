namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// Written from its callers (no copy was in the repo): one point of a blocker's polyline, in
    /// the same geographic shape as Position.
    /// </summary>
    public class Polyline
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }
}
