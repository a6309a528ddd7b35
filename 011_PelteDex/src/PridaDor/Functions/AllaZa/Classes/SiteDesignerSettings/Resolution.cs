/*
 * Holds a resolution as integer horizontal and vertical values.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Resolution
    {
        public int horizontal { get; set; }
        public int vertical { get; set; }
    }
}
