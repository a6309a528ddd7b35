/*
 * Groups a weekly schedule into seven settable arrays, one per weekday, each of that day's own
 * type, and any day left unset stays null.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Timedata
    {
        public Monday[] monday { get; set; }
        public Tuesday[] tuesday { get; set; }
        public Wednesday[] wednesday { get; set; }
        public Thursday[] thursday { get; set; }
        public Friday[] friday { get; set; }
        public Saturday[] saturday { get; set; }
        public Sunday[] sunday { get; set; }
    }

}
